// 页面文件下载（JOBS 14）与手工输入服务器地址（JOBS 7、17）
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using csExWB;
using Xunit;
using 客户端类库.dormeren.lanremex.com;
using 客服通软件.dormeren.lanremex.com;

namespace KeFuTong.Tests
{
    public class DownloadTests
    {
        /// <summary>
        /// One flag set reaches the protected LinkLabel.OnLinkClicked, the non-public
        /// FileDownloadExStart event field and Program's static lblFaceInfo field; Static is
        /// included so the same set works for that static field.
        /// </summary>
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        [Fact]
        public void 下载页面上的文件_保存对话框_提示保存位置()
        {
            using (Harness.Server crm = Harness.StartCrm())
            {
                // Child asserts a zero exit code, so any failed assertion inside the scenario
                // fails this test and shows the child's output.
                Harness.Child("Scenario_Download", "CRM=" + crm.Url, "CRM_DATA=" + crm.Dir);
            }
        }

        /// <summary>
        /// Public and static so Harness.Main can find it by name in the child process; the scenario
        /// runs two downloads and checks the saved bytes against the served file each time.
        /// </summary>
        public static void Scenario_Download()
        {
            string served = Path.Combine(Environment.GetEnvironmentVariable("CRM_DATA"), "files", "xiaofei.csv");
            App.Config(Environment.GetEnvironmentVariable("CRM"));
            string saveTo = Path.Combine(Harness.TempDir(), "导出.csv");
            string prompt = null;
            // The dialog timer calls this for every visible modal form, so it meets the save
            // dialog first and then the frmPrompt that reports the result; any other dialog is
            // left alone.
            App.OnDialog = f =>
            {
                //Mono 的保存对话框：文件名框里是建议的文件名
                ComboBox name = App.Controls(f).OfType<ComboBox>().FirstOrDefault(c => c.Text == "xiaofei.csv");
                if (name != null)
                {
                    // A full path typed into the name box makes the save go to saveTo instead of
                    // the dialog's current folder.
                    name.Text = saveTo;
                    App.Controls(f).OfType<Button>().First(b => b.Text.Contains("Save")).PerformClick();
                    return true;
                }
                if (f is frmPrompt)
                {
                    // Recording the prompt text is what the WaitFor calls below poll for.
                    prompt = App.Get<Label>(f, "lblMsg").Text;
                    f.Close();
                    return true;
                }
                return false;
            };
            App.Run(main =>
            {
                App.Click(main, "消费记录管理ToolStripMenuItem");
                LinkLabel link = App.Controls(App.Get<cEXWB>(main, "webBrowser")).OfType<LinkLabel>().First(l => l.Text == "xiaofei.csv");
                // Calling the protected OnLinkClicked raises LinkClicked as a real click would, so
                // no mouse or xdotool is needed for the page link.
                typeof(LinkLabel).GetMethod("OnLinkClicked", Any).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
                Assert.True(App.WaitFor(() => prompt != null, 30000));
                Assert.Contains(saveTo, prompt);
                Assert.Equal(File.ReadAllBytes(served), File.ReadAllBytes(saveTo));
                //文件名里带 ..\ 也只下载到程序目录
                prompt = null;
                File.Delete(saveTo);
                // This is the parent of the program directory, where a download that honoured the
                // ..\ in the name would land; deleting it first makes the final File.Exists check
                // meaningful.
                string outside = Path.Combine(Path.GetDirectoryName(Utils.GetCurrentDirectory()), "xiaofei.csv");
                File.Delete(outside);
                // %5C is an encoded backslash, so the server is asked for ..\xiaofei.csv; the
                // suggested name stays xiaofei.csv, so the same dialog handler saves it to saveTo
                // again.
                App.Get<cEXWB>(main, "webBrowser").Navigate(Environment.GetEnvironmentVariable("CRM") + "/do.ashx?action=download&filename=..%5Cxiaofei.csv");
                Assert.True(App.WaitFor(() => prompt != null, 30000));
                Assert.Equal(File.ReadAllBytes(served), File.ReadAllBytes(saveTo));
                Assert.False(File.Exists(outside));
            });
        }

        [Fact]
        public void 下载失败_与0字节文件()
        {
            using (Harness.Server crm = Harness.StartCrm())
            {
                Harness.Child("Scenario_DownloadErrors", "CRM=" + crm.Url, "CRM_DATA=" + crm.Dir);
            }
        }

        public static void Scenario_DownloadErrors()
        {
            string crm = Environment.GetEnvironmentVariable("CRM");
            string files = Path.Combine(Environment.GetEnvironmentVariable("CRM_DATA"), "files");
            string gone = Path.Combine(files, "gone.csv");
            // gone.csv exists when the browser requests it, so the browser receives an attachment;
            // the handler added below deletes it before the client's own download starts.
            File.WriteAllText(gone, "日期,客户\r\n");
            // A zero-byte file for the second case at the end.
            File.WriteAllBytes(Path.Combine(files, "empty.csv"), new byte[0]);
            // Config makes dir the current directory, which is also where the client log is
            // expected below.
            string dir = App.Config(crm);
            App.Run(main =>
            {
                cEXWB browser = App.Get<cEXWB>(main, "webBrowser");
                //设计器里的 C:\ 在这里是根目录：浏览器自己保存的文件放到临时目录
                browser.FileDownloadDirectory = dir;
                //浏览器收到附件之后、客服通再下载之前，服务器上的文件没了：404，frmDownload 失败
                FieldInfo start = typeof(cEXWB).GetField("FileDownloadExStart", Any);
                // Delegate.Combine puts the deleting handler ahead of the subscribers already on
                // the event field, so the file is gone before the client's handler asks the server
                // for it.
                start.SetValue(browser, Delegate.Combine(new FileDownloadExEventHandler((s, e) => File.Delete(gone)), (Delegate)start.GetValue(browser)));
                // The asserts follow directly with no WaitFor, so they count on the failure being
                // shown and logged before Navigate returns.
                browser.Navigate(crm + "/do.ashx?action=download&filename=gone.csv");
                // lblFaceInfo is a static field of Program, reached through the assembly by name
                // rather than a direct reference to that type.
                Label face = (Label)typeof(MainForm).Assembly.GetType("客服通软件.dormeren.lanremex.com.Program").GetField("lblFaceInfo", Any).GetValue(null);
                Assert.Equal("下载失败，请重新尝试...", face.Text);
                Assert.Contains("下载出错", File.ReadAllText(Path.Combine(dir, "客服通_log.txt")));
                //空文件
                browser.Navigate(crm + "/do.ashx?action=download&filename=empty.csv");
                // The message box is shown while Navigate runs, and its modal loop lets the dialog
                // timer record and close it, so Messages already holds its text.
                Assert.Contains("文件为0字节，未下载任何数据", App.Messages);
            });
        }

        [Fact]
        public void 手工输入服务器地址_启动FindServer()
        {
            using (Harness.Server crm = Harness.StartCrm())
            {
                Harness.Child("Scenario_InputServerUrl", "CRM=" + crm.Url);
            }
        }

        public static void Scenario_InputServerUrl()
        {
            string crm = Environment.GetEnvironmentVariable("CRM");
            // Config also makes dir the current directory, which the menu uses to find
            // FindServer.exe.
            string dir = App.Config(crm);
            File.Copy(Path.Combine(Harness.Bin, "FindServer.exe"), Path.Combine(dir, "FindServer.exe"));
            string restarted = Restarter(dir, "cat server.txt");
            App.Run(main =>
            {
                //菜单启动 dir\FindServer.exe，点确定：写 server.txt 并重启客服通软件
                App.Click(main, "手工输入服务器地址ToolStripMenuItem");
                // FindServer's input box is titled with the address it is shown, here the
                // configured CRM URL; confirming keeps that address.
                Press(crm, "确定");
                // The shell redirect creates the file before cat writes to it, so the wait also
                // needs a non-zero length.
                Assert.True(SpinWait.SpinUntil(() => File.Exists(restarted) && new FileInfo(restarted).Length > 0, 15000));
                // Trim drops cat's trailing newline.
                Assert.Equal(crm, File.ReadAllText(restarted).Trim());
            });
        }

        //客服通软件的替身：被启动时在当前目录运行 command，输出写到 restarted，返回该文件
        private static string Restarter(string dir, string command)
        {
            string exe = Path.Combine(dir, "客服通软件.exe");
            // A shell script takes the client's file name, so starting 客服通软件.exe runs command; the
            // relative "> restarted" lands in whatever directory it is started in.
            File.WriteAllText(exe, "#!/bin/sh\n" + command + " > restarted\n");
            // The script must be executable to be started directly by FindServer.
            Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            return Path.Combine(dir, "restarted");
        }

        [Fact]
        public void FindServer_确定写server_txt并重启_取消不变()
        {
            string dir = Harness.TempDir();
            File.Copy(Path.Combine(Harness.Bin, "FindServer.exe"), Path.Combine(dir, "FindServer.exe"));
            File.Copy(Path.Combine(Harness.Bin, "客户端类库.dll"), Path.Combine(dir, "客户端类库.dll"));
            string restarted = Restarter(dir, "pwd");
            string serverTxt = Path.Combine(dir, "server.txt");

            FindServer(dir, "确定");
            // No Trim here, so server.txt must hold exactly the URL with no newline.
            Assert.Equal("http://127.0.0.1:1234", File.ReadAllText(serverTxt));
            Assert.True(SpinWait.SpinUntil(() => File.Exists(restarted) && new FileInfo(restarted).Length > 0, 10000));
            Assert.Equal(dir, File.ReadAllText(restarted).Trim());

            File.Delete(serverTxt);
            File.Delete(restarted);
            FindServer(dir, "取消");
            // Gives a slow FindServer time to write before checking that cancelling wrote nothing
            // and started nothing.
            Thread.Sleep(500);
            Assert.False(File.Exists(serverTxt));
            Assert.False(File.Exists(restarted));
        }

        //像用户那样运行 FindServer.exe，用 xdotool 点对话框上的按钮
        private static void FindServer(string dir, string button)
        {
            // Runs FindServer in InputServerUrl mode with the URL passed as its address.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "FindServer.exe") + "\" InputServerUrl \"http://127.0.0.1:1234\"") { UseShellExecute = false };
            // MONO_IOMAP=all makes Mono map Windows-style paths used by the program onto the file
            // system.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(psi))
            {
                try
                {
                    Press("http://127.0.0.1:1234", button);
                    // The finally kills a FindServer that did not exit, so a dialog left open does
                    // not outlive the test.
                    Assert.True(p.WaitForExit(15000));
                }
                finally
                {
                    if (!p.HasExited)
                    {
                        p.Kill();
                    }
                }
            }
        }

        //等另一个进程显示地址为 url 的输入框，再用 xdotool 点名为 button 的按钮
        //（先由 xdotool 自己等：反复新建 X 连接时，正在启动的程序偶尔连不上 X）
        private static void Press(string url, string button)
        {
            // --sync makes xdotool block until a visible window titled exactly url appears,
            // bounded by the 20 s timeout in Harness.Xdotool; an empty result means it never
            // showed.
            Assert.NotEqual(string.Empty, Harness.Xdotool("search --sync --onlyvisible --name \"^" + url + "$\""));
            string id = null;
            // The code takes the button to be its own X window whose name is its text, and polls
            // the visible windows for up to 20 s until one matches; id is set inside the lambda.
            Assert.True(SpinWait.SpinUntil(() => (id = Harness.Xdotool("search --onlyvisible --name .").Split('\n').FirstOrDefault(w => w.Length > 0 && Harness.Xdotool("getwindowname " + w) == button)) != null, 20000));
            // Clicking 5 px inside the button window's corner lands on the button.
            Harness.Xdotool("mousemove --window " + id + " 5 5 click 1");
        }
    }
}
