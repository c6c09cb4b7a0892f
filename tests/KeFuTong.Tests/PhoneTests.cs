// 客户宝的工作（JOBS 8–13）：开启/关闭、来电弹屏、录音上传、拨号、录音管理、电话设置。
// 子进程带 KEHUBAO_PORT 运行，电话盒替身即已插上；场景连到该端口发设备事件，读程序对设备的操作。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using csExWB;
using Xunit;
using 客户端类库.dormeren.lanremex.com;
using 客服通软件.dormeren.lanremex.com;

namespace KeFuTong.Tests
{
    /// <summary>
    /// Each [Fact] passes the name of a public static Scenario_ method to Harness.Child as a
    /// string, so renaming a scenario means changing that string too.
    /// </summary>
    public class PhoneTests
    {
        [Fact]
        public void 客户宝_开启_关闭_重新检测()
        {
            Phone("Scenario_Kehubao", false);
        }

        [Fact]
        public void 电话设置_启动时无区号弹出_菜单修改后保存()
        {
            Phone("Scenario_Setting", false);
        }

        [Fact]
        public void 来电弹屏_按号码找客户_本地号码加区号()
        {
            Phone("Scenario_Incoming", false);
        }

        [Fact]
        public void 拨打页面中选中的号码()
        {
            Phone("Scenario_Dial", false);
        }

        [Fact]
        public void 通话录音_改名_记录_通知服务端_FTP上传()
        {
            Phone("Scenario_Recording", true);
        }

        [Fact]
        public void 录音管理_列出录音_客户宝关闭时提示()
        {
            Phone("Scenario_RecordManage", false);
        }

        /// <summary>
        /// When ftp is false, f is null. A using statement skips Dispose on null, and FTPDIR is
        /// passed as an empty string. Both servers stay up until Child returns.
        /// </summary>
        private static void Phone(string scenario, bool ftp)
        {
            using (Harness.Server crm = Harness.StartCrm())
            using (Harness.Server f = ftp ? Harness.StartFtp() : null)
            {
                // Every run gets a fresh KEHUBAO_PORT. CRMDATA lets Recorded read the server's
                // records.txt, and FTPDIR lets it find uploaded files.
                Harness.Child(scenario, "CRM=" + crm.Url, "KEHUBAO_PORT=" + Harness.FreePort(), "CRMDATA=" + crm.Dir, "FTPDIR=" + (f == null ? "" : f.Dir));
            }
        }

        /// <summary>
        /// Recordings are kept under the executable's folder, not under the working directory.
        /// </summary>
        private static readonly string ExeDir = Path.GetDirectoryName(Application.ExecutablePath);
        /// <summary>
        /// The day folder and the server record paths both use this yyyyMMdd text for today.
        /// </summary>
        private static readonly string Day = DateTime.Today.ToString("yyyyMMdd");

        //写配置，清掉程序目录下的录音
        private static void Start(params string[] settings)
        {
            // Recordings left by earlier runs are removed. Scenario_RecordManage expects exactly
            // one list entry and would fail on leftovers.
            if (Directory.Exists(Path.Combine(ExeDir, "录音")))
            {
                Directory.Delete(Path.Combine(ExeDir, "录音"), true);
            }
            // Each setting is a "Key=Value" string.
            App.Config(Environment.GetEnvironmentVariable("CRM"), settings);
        }

        public static void Scenario_Kehubao()
        {
            Start("DiallingCode=010");
            App.Run(main =>
            {
                // The status label text and the bOpen flag are checked together after each toggle.
                Label msg = App.Get<Label>(main, "lblKehubaoMsg");
                Assert.Equal("客户宝状态：已开启", msg.Text);
                Assert.True(msg.Visible && main.bOpen);
                // Box connects only once the form is running, so it only sees device operations
                // from that point on.
                Box box = new Box();
                App.Click(main, "关闭客户宝ToolStripMenuItem");
                Assert.Equal("客户宝状态：已停止", msg.Text);
                Assert.False(main.bOpen);
                // Each menu click must produce its "close" or "open" device operation. Wait
                // consumes lines in order, so a later Wait cannot match an earlier line.
                box.Wait("close");
                App.Click(main, "开启客户宝ToolStripMenuItem");
                Assert.Equal("客户宝状态：已开启", msg.Text);
                Assert.True(main.bOpen);
                box.Wait("open");
                App.Click(main, "关闭客户宝ToolStripMenuItem");
                // Re-detecting after a close must reopen the device, giving a new "open" line.
                App.Click(main, "重新检测客户宝ToolStripMenuItem");
                Assert.Equal("客户宝状态：已开启", msg.Text);
                Assert.True(msg.Visible && main.bOpen);
                box.Wait("open");
            });
        }

        public static void Scenario_Setting()
        {
            Start();
            // The dialog handler reads values when a dialog appears. Assigning a new array later
            // changes what the second dialog is given.
            string[] values = { "010", "", "", "30" };
            List<string> shown = new List<string>();
            // The handler returns false for any form other than frmSetting and leaves it alone.
            App.OnDialog = f =>
            {
                if (!(f is frmSetting))
                {
                    return false;
                }
                TextBox code = App.Get<TextBox>(f, "txtDiallingCode");
                // The dialling code the dialog showed is recorded before it is overwritten, so
                // shown tells what each dialog opened with.
                shown.Add(code.Text);
                code.Text = values[0];
                App.Get<TextBox>(f, "txtDiallingIP").Text = values[1];
                App.Get<TextBox>(f, "txtDiallingPrefix").Text = values[2];
                App.Get<NumericUpDown>(f, "numRecordingSaveDays").Value = int.Parse(values[3]);
                App.Get<Button>(f, "btnOK").PerformClick();
                return true;
            };
            App.Run(main =>
            {
                //客户宝已开启而没有区号：启动时弹出电话设置
                Assert.Equal(new[] { "" }, shown);
                // OK in the startup dialog must already have saved 010.
                Assert.Equal("010", ClientConfig.GetConfig().DiallingCode);
                values = new[] { "021", "17951", "9", "15" };
                App.Click(main, "电话设置ToolStripMenuItem");
                // The second dialog opens showing 010, the value saved by the first.
                Assert.Equal(new[] { "", "010" }, shown);
                // Both the saved file and the form's in-memory config field must hold the new
                // values. RecordingSaveDays 15 is compared as the text "15".
                foreach (ClientConfig c in new[] { ClientConfig.GetConfig(), App.Get<ClientConfig>(main, "config") })
                {
                    Assert.Equal(values, new[] { c.DiallingCode, c.DiallingIP, c.DiallingPrefix, c.RecordingSaveDays.ToString() });
                }
            });
        }

        public static void Scenario_Incoming()
        {
            Start("DiallingCode=010");
            App.Run(main =>
            {
                Box box = new Box();
                // These two events carry the incoming number 13812345678, which must open a pop-up
                // for 张三 with kehuid 1.
                box.Send("0 3", "0 4 13812345678");
                TelView(1, "张三");
                //没有这个客户：不弹屏
                box.Send("0 3", "0 4 13900000000");
                // An unknown number still reaches arrInOutNum with the 来电 prefix.
                Assert.True(App.WaitFor(() => App.Get<string[]>(main, "arrInOutNum")[0] == "来电：13900000000"));
                // A WaitFor whose condition is never true works as a fixed 1.5 s delay, giving any
                // pop-up time to appear before the test checks that none did.
                App.WaitFor(() => false, 1500);
                Assert.Null(OpenTelView());
                //本地8位号码加上区号再找
                box.Send("0 3", "0 4 12345678");
                // An 8-digit local number gets DiallingCode added: 12345678 becomes 010-12345678,
                // which must find 李四 with kehuid 2.
                Assert.True(App.WaitFor(() => App.Get<string[]>(main, "arrInOutNum")[0] == "来电：010-12345678"));
                TelView(2, "李四");
            });
        }

        public static void Scenario_Dial()
        {
            Start("DiallingCode=010");
            App.Run(main =>
            {
                Box box = new Box();
                App.Click(main, "客户管理ToolStripMenuItem");
                cEXWB web = App.Get<cEXWB>(main, "webBrowser");
                // The page text is read from the first TextBox inside the browser control.
                TextBox page = web.Controls.OfType<TextBox>().First();
                Assert.True(App.WaitFor(() => web.LocationUrl.EndsWith("/kehu.aspx") && page.Text.Contains("13812345678")));
                // Worked cases: local dialling sends the mobile number unchanged, and out-of-town
                // dialling puts a 0 in front (013812345678). A number with the local code 010 has
                // that code removed (12345678).
                Dial(main, page, box, "13812345678", "本市电话拨号ToolStripMenuItem", "13812345678");
                Dial(main, page, box, "13812345678", "外地电话拨号ToolStripMenuItem", "013812345678");
                //本地区号的号码去掉区号
                Dial(main, page, box, "010-12345678", "本市电话拨号ToolStripMenuItem", "12345678");
                //选中的不是号码
                Dial(main, page, box, "张三", "本市电话拨号ToolStripMenuItem", null);
                // A selection that is not a phone number shows this message, and nothing is
                // dialled.
                Assert.Equal("请选择正确的电话号码", App.Messages.Last());
            });
        }

        private static void Dial(MainForm main, TextBox page, Box box, string select, string item, string dialled)
        {
            // The selection is set from the first place the text occurs on the page.
            page.SelectionStart = page.Text.IndexOf(select);
            page.SelectionLength = select.Length;
            Assert.True(page.SelectionStart >= 0);
            //在选中的号码上右击，点程序右键菜单里的拨号项
            App.RightMenu(main, page, item);
            // A null dialled means the test expects no dial operation at all.
            if (dialled != null)
            {
                // The device operation is "dial 0 ," followed by the number as dialled.
                Assert.Equal("dial 0 ," + dialled, box.Wait("dial "));
                Assert.Equal("正在拨号:" + dialled + "，请拿起电话话筒", App.Messages.Last());
            }
            else
            {
                // After a fixed 500 ms wait, no "dial " line may appear past box.Next, the first
                // line not yet consumed by Wait.
                App.WaitFor(() => false, 500);
                Assert.DoesNotContain(box.Lines.Skip(box.Next), l => l.StartsWith("dial "));
            }
        }

        public static void Scenario_Recording()
        {
            // With RecordingSaveDays=30, the folder created below is well past the retention
            // period.
            Start("DiallingCode=010", "RecordingSaveDays=30");
            //过期的录音目录（Mono 取修改时间作创建时间）
            string expired = Path.Combine(ExeDir, "录音", "20000101");
            Directory.CreateDirectory(expired);
            // The last-write time is set because, per the comment above, creation time reads back
            // as the modification time here.
            Directory.SetLastWriteTime(expired, new DateTime(2000, 1, 1));
            App.Run(main =>
            {
                Box box = new Box();
                // After these events, Call expects a recording of an incoming call to start.
                box.Send("0 3", "0 4 13812345678", "0 1");
                string wav = Call(box, "in");
                // The expired folder must be gone by the time the first call has been recorded and
                // stopped.
                Assert.False(Directory.Exists(expired));
                TelView(1, "张三");
                Recorded(wav, "in", "13812345678");
                //拨出：摘机后拨号，号码按本地区号格式化
                box.Send("0 1", "0 20 12345678");
                Recorded(Call(box, "out"), "out", "010-12345678");
                //对方挂机：录音照样停止、上传；之后放下话筒，没有录音也照常复位设备
                box.Send("0 1", "0 20 12345678");
                // "0 17" ends this call instead of the default "0 2", and recording must still
                // stop and upload.
                Recorded(Call(box, "out", "0 17"), "out", "010-12345678");
                // A later "0 2" with no recording running must still give "hook 0 0" and then
                // "open".
                box.Send("0 2");
                box.Wait("hook 0 0");
                box.Wait("open");
            });
        }

        //摘机后等录音开始，约一秒后挂机；返回开始录音的文件
        private static string Call(Box box, string type, string hangup = "0 2")
        {
            // Wait returns the whole line, and the file path is the text after the prefix.
            string wav = box.Wait("record 0 start ").Substring("record 0 start ".Length);
            // The recording must sit in 录音/<Day> under the executable's folder, with a name ending
            // in 0_in.wav or 0_out.wav.
            Assert.Equal(Path.Combine(ExeDir, "录音", Day), Path.GetDirectoryName(wav));
            Assert.EndsWith("0_" + type + ".wav", wav);
            // About one second of recording keeps the file above the 8000-byte check, and the
            // logged duration between 01 and 03 seconds.
            App.WaitFor(() => false, 1000);
            box.Send(hangup);
            // Stop and then open must follow the hang-up in that order, because each Wait searches
            // only after the previous match.
            box.Wait("record 0 stop ");
            box.Wait("open");
            return wav;
        }

        //录音改名、通话记录、服务端记录、FTP 上传
        private static void Recorded(string wav, string type, string num)
        {
            // The final name adds "_" and the number before ".wav". For example, X_0_out.wav with
            // 010-12345678 becomes X_0_out_010-12345678.wav.
            string name = Path.GetFileNameWithoutExtension(wav) + "_" + num + ".wav";
            string local = Path.Combine(Path.GetDirectoryName(wav), name);
            // The original file must no longer exist, since it was renamed.
            Assert.False(File.Exists(wav));
            Assert.True(new FileInfo(local).Length > 8000);
            // The call log line is name, tab, duration such as "00分02秒", tab, type, then CRLF.
            // Regex.Escape keeps the dots in the file name literal.
            Assert.Matches(Regex.Escape(name) + @" \t 00分0[1-3]秒 \t " + type + "\r\n", File.ReadAllText(Path.Combine(ExeDir, "录音", Day, "_通话记录.txt")));
            string records = File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("CRMDATA"), "records.txt"));
            // records.txt must hold |type|number|Day/name ending in LF.
            Assert.Contains("|" + type + "|" + num + "|" + Day + "/" + name + "\n", records);
            string uploaded = Path.Combine(Environment.GetEnvironmentVariable("FTPDIR"), Day, name);
            // The upload may complete later, so the check polls for up to 30 s until the uploaded
            // size equals the local size.
            Assert.True(App.WaitFor(() => File.Exists(uploaded) && new FileInfo(uploaded).Length == new FileInfo(local).Length, 30000), "未上传：" + uploaded);
        }

        public static void Scenario_RecordManage()
        {
            Start("DiallingCode=010");
            App.Run(main =>
            {
                Box box = new Box();
                box.Send("0 1", "0 20 12345678");
                string wav = Call(box, "out");
                App.Click(main, "录音管理ToolStripMenuItem");
                // Single throws unless exactly one record manager window is open.
                frmKehubao dlg = Application.OpenForms.OfType<frmKehubao>().Single();
                ListViewItem item = App.Get<ListView>(dlg, "listViewRecord").Items.Cast<ListViewItem>().Single();
                string name = Path.GetFileNameWithoutExtension(wav) + "_010-12345678.wav";
                // Sub-item 0 is the day folder, 1 is the file name, and 3 is the direction, 呼出 for
                // an outgoing call. Sub-item 2 is not checked.
                Assert.Equal(new[] { Day, name, "呼出" }, new[] { item.SubItems[0].Text, item.SubItems[1].Text, item.SubItems[3].Text });
                dlg.Close();
                App.Click(main, "关闭客户宝ToolStripMenuItem");
                App.Click(main, "录音管理ToolStripMenuItem");
                // With the device closed, the record manager must not open, and this message is
                // shown instead.
                Assert.Equal("未检测到客户宝", App.Messages.Last());
                Assert.Empty(Application.OpenForms.OfType<frmKehubao>());
            });
        }

        /// <summary>
        /// The pop-up runs on its own thread, so OpenForms can change while it is being enumerated.
        /// The resulting InvalidOperationException is treated as "not open" so that WaitFor simply
        /// retries.
        /// </summary>
        private static Form OpenTelView()
        {
            try
            {
                return Application.OpenForms.OfType<TelViewForm>().FirstOrDefault();
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        //等弹屏窗口显示该客户的页面，然后关掉它（它在自己的线程里）
        private static void TelView(int kehuid, string kehuName)
        {
            Form f = null;
            // The assignment inside the lambda keeps the form that was found for the lines below.
            Assert.True(App.WaitFor(() => (f = OpenTelView()) != null && App.Get<cEXWB>(f, "webBrowser").LocationUrl.EndsWith("/telview.aspx?kehuid=" + kehuid)));
            Assert.Contains(kehuName, App.Get<cEXWB>(f, "webBrowser").Controls.OfType<TextBox>().First().Text);
            // The form belongs to another thread, so Close is posted to it with BeginInvoke rather
            // than called here.
            f.BeginInvoke((MethodInvoker)f.Close);
            Assert.True(App.WaitFor(() => OpenTelView() == null));
        }

        //连到电话盒替身：发事件，收程序对设备的操作
        private class Box
        {
            /// <summary>
            /// The reader thread adds to Lines under lock (Lines), and Wait searches under the same
            /// lock. Next is the index of the first line Wait has not yet consumed.
            /// </summary>
            public readonly List<string> Lines = new List<string>();
            public int Next;
            private readonly StreamWriter writer;

            public Box()
            {
                // The port comes from KEHUBAO_PORT, and int.Parse throws if the variable is
                // missing.
                TcpClient client = new TcpClient("127.0.0.1", int.Parse(Environment.GetEnvironmentVariable("KEHUBAO_PORT")));
                // AutoFlush sends each event line at once. Without it, events could sit in the
                // buffer while Wait times out.
                writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                // A background thread, so it does not keep the process alive after the scenario
                // ends.
                new Thread(() =>
                {
                    try
                    {
                        string line;
                        // ReadLine returns null when the stream ends, and an IOException from a
                        // dropped connection is swallowed. Either way the thread ends quietly.
                        while ((line = reader.ReadLine()) != null)
                        {
                            lock (Lines) Lines.Add(line);
                        }
                    }
                    catch (IOException)
                    {
                    }
                }) { IsBackground = true }.Start();
                //等替身接受连接
                App.WaitFor(() => false, 500);
            }

            public void Send(params string[] events)
            {
                foreach (string e in events)
                {
                    writer.WriteLine(e);
                }
            }

            //等下一行以 prefix 开头的操作
            public string Wait(string prefix)
            {
                string found = null;
                // The search starts at Next, so each line matches at most once and operations must
                // arrive in the order they are waited for. Non-matching lines before the match are
                // skipped. On timeout, the message lists every line received.
                Assert.True(App.WaitFor(() =>
                {
                    lock (Lines)
                    {
                        int i = Lines.FindIndex(Next, l => l.StartsWith(prefix));
                        if (i >= 0)
                        {
                            found = Lines[i];
                            Next = i + 1;
                        }
                        return i >= 0;
                    }
                }), "电话盒没有收到 " + prefix + "：" + string.Join(" | ", Lines));
                return found;
            }
        }
    }
}
