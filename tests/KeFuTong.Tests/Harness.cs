// 测试辅助：启动替身服务（CRM、FTP），在子进程中运行窗体场景。
// MainForm 只在命令行参数不多于两个时初始化，测试宿主的参数很多，
// 所以窗体的场景由 `mono KeFuTong.Tests.exe 场景名` 在子进程里运行（见 Main）。
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using 客服通软件.dormeren.lanremex.com;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KeFuTong.Tests
{
    public static class Harness
    {
        /// <summary>
        /// KFT_ROOT, when set, overrides the search for the solution folder.
        /// </summary>
        public static readonly string Root = Environment.GetEnvironmentVariable("KFT_ROOT") ?? FindRoot();
        public static readonly string Bin = Path.Combine(Root, "bin");

        /// <summary>
        /// Walks up from the test binaries until a folder holds KeFuTong.sln; TrimEnd matters
        /// because GetDirectoryName of "/a/b/" gives "/a/b" rather than "/a".
        /// </summary>
        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "KeFuTong.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }

        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static string TempDir()
        {
            // The "N" format gives 32 hex digits without dashes, so each call makes a new folder;
            // nothing here deletes it.
            string dir = Path.Combine(Path.GetTempPath(), "kft-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Tries to connect about every 100 ms; the count covers only the sleeps, so with ms =
        /// 15000 it makes up to 150 attempts and can take longer than 15 s in real time.
        /// </summary>
        public static bool WaitPort(int port, int ms)
        {
            for (int waited = 0; waited < ms; waited += 100)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) { return true; }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            return false;
        }

        /// <summary>一个在本机运行的替身服务进程，Dispose 时结束</summary>
        public class Server : IDisposable
        {
            public Process Process;
            public int Port;
            public string Dir;
            public string Url { get { return "http://127.0.0.1:" + Port; } }

            public Server(string file, string args, int port, string dir)
            {
                Port = port;
                Dir = dir;
                // Both streams are redirected and read asynchronously with handlers that discard
                // the lines, which keeps the pipes drained so the server never blocks writing to
                // them.
                ProcessStartInfo psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                Process = Process.Start(psi);
                Process.OutputDataReceived += (s, e) => { };
                Process.ErrorDataReceived += (s, e) => { };
                Process.BeginOutputReadLine();
                Process.BeginErrorReadLine();
                // The constructor returns only once the server accepts connections on its port.
                Assert.True(WaitPort(port, 15000), file + " " + args + " 未能启动");
            }

            public void Dispose()
            {
                // Errors from killing or waiting, such as the process having already exited, are
                // ignored so Dispose never throws.
                try { Process.Kill(); Process.WaitForExit(5000); } catch { }
            }
        }

        /// <summary>CRM 与厂商服务的替身，数据复制到临时目录</summary>
        public static Server StartCrm(int port = 0)
        {
            string data = TempDir();
            // Copies the data tree keeping relative paths, e.g.
            // stubs/CrmServer/data/files/xiaofei.csv becomes data/files/xiaofei.csv; the +1 drops
            // the separator after the data folder.
            foreach (string f in Directory.GetFiles(Path.Combine(Root, "stubs/CrmServer/data"), "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(data, f.Substring(Path.Combine(Root, "stubs/CrmServer/data").Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            // The default 0 means a free port is picked.
            port = port == 0 ? FreePort() : port;
            return new Server("mono", "\"" + Path.Combine(Bin, "CrmServer.exe") + "\" " + port + " \"" + data + "\"", port, data);
        }

        /// <summary>FTP 替身（Debian 的 pyftpdlib），端口 821，用户名密码为代码中的值</summary>
        public static Server StartFtp()
        {
            string root = TempDir();
            // The port is fixed at 821, unlike StartCrm, and the served folder is a new temporary
            // one.
            return new Server("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p 821 -u \"<FTP_USER>\" -P \"<FTP_PASSWORD>\" -d \"" + root + "\" -w", 821, root);
        }

        /// <summary>在子进程中运行场景 Scenarios.name，环境变量为 "名=值"；返回其输出</summary>
        public static string Child(string name, params string[] env)
        {
            // Starts this test assembly again with the scenario name as its argument, which Main
            // resolves by reflection.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KeFuTong.Tests.exe") + "\" " + name)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            // KEHUBAO_PORT is not inherited from the test host; a scenario gets it only if it is
            // passed in env.
            psi.EnvironmentVariables.Remove("KEHUBAO_PORT");
            foreach (string e in env)
            {
                psi.EnvironmentVariables[e.Substring(0, e.IndexOf('='))] = e.Substring(e.IndexOf('=') + 1);
            }
            using (Process p = Process.Start(psi))
            {
                StringBuilder output = new StringBuilder();
                // Both handlers can run on different threads at once, hence the lock on the shared
                // builder.
                p.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                p.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
                // A child that runs past 120 s is killed; its exit code is then not 0, so the
                // assert below fails with the output so far.
                if (!p.WaitForExit(120000))
                {
                    p.Kill();
                }
                // The parameterless WaitForExit also waits for the redirected output to be fully
                // read before the output is used.
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, name + " 失败：\n" + output);
                return output.ToString();
            }
        }

        public static string Xdotool(string args)
        {
            // The coreutils timeout ends any xdotool call after 20 s; only stdout is returned,
            // trimmed, so a search that finds nothing gives an empty string.
            ProcessStartInfo psi = new ProcessStartInfo("timeout", "20 xdotool " + args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = Encoding.UTF8 };
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output.Trim();
            }
        }

        public static int Main(string[] args)
        {
            try
            {
                // Takes the first public static method named args[0] in any type of the assembly;
                // no match or no argument throws, which the catch turns into exit code 1.
                typeof(Harness).Assembly.GetTypes().Select(t => t.GetMethod(args[0], BindingFlags.Public | BindingFlags.Static))
                    .First(m => m != null).Invoke(null, null);
                return 0;
            }
            catch (Exception e)
            {
                // Reflection wraps the scenario's own exception, so the inner one is printed to
                // show the failed assertion.
                Console.WriteLine(e is TargetInvocationException ? e.InnerException : e);
                return 1;
            }
        }
    }

    /// <summary>子进程中：以 Program.Main 启动客服通并在界面线程里操作它</summary>
    public static class App
    {
        /// <summary>消息框的文字（自动关闭）</summary>
        public static readonly List<string> Messages = new List<string>();

        /// <summary>出现的窗体由它处理（返回 true 表示已处理），用于模态对话框</summary>
        public static Func<Form, bool> OnDialog = f => false;

        /// <summary>在临时目录写客户端配置并设为当前目录，返回该目录</summary>
        public static string Config(string httpServer, params string[] settings)
        {
            string dir = Harness.TempDir();
            // The copied config and the files the scenarios check live in this folder, which
            // becomes the current directory.
            Environment.CurrentDirectory = dir;
            // Removes a server.txt next to the running executable so one left by an earlier
            // scenario does not carry over.
            File.Delete(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "server.txt"));
            File.Copy(Path.Combine(Harness.Bin, "ClientConfig.config"), Path.Combine(dir, "ClientConfig.config"));
            客户端类库.dormeren.lanremex.com.ClientConfig.SetAppSettingsValue("HttpServer", httpServer);
            客户端类库.dormeren.lanremex.com.ClientConfig.SetAppSettingsValue("ServiceUrl", Environment.GetEnvironmentVariable("CRM"));
            foreach (string s in settings)
            {
                // Extra settings are "key=value", split at the first '='.
                客户端类库.dormeren.lanremex.com.ClientConfig.SetAppSettingsValue(s.Substring(0, s.IndexOf('=')), s.Substring(s.IndexOf('=') + 1));
            }
            return dir;
        }

        /// <summary>运行 Program.Main，主窗体显示后在界面线程里执行 script，然后退出</summary>
        public static void Run(Action<MainForm> script)
        {
            Exception error = null;
            bool started = false;
            //脚本在 timer 的事件里运行，Mono 不重入同一个定时器：对话框由另一个定时器处理
            System.Windows.Forms.Timer dialogs = new System.Windows.Forms.Timer { Interval = 100 };
            dialogs.Tick += (s, e) =>
            {
                // ToArray takes a snapshot, since closing a form changes OpenForms during the
                // loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        // Mono's message box form is found by type name and its text read from its
                        // msgbox_text field.
                        Messages.Add(Get<string>(f, "msgbox_text"));
                        f.Close();
                    }
                    else if (f.Visible && f.Modal)
                    {
                        OnDialog(f);
                    }
                }
            };
            dialogs.Start();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                MainForm main = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
                // The script starts once, only after the main form is visible and no modal dialog,
                // such as one shown at startup, is open.
                if (started || main == null || !main.Visible || Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.Modal))
                {
                    return;
                }
                started = true;
                try
                {
                    script(main);
                }
                catch (Exception ex)
                {
                    // The error is kept and rethrown after the application has exited, once the
                    // entry point returns.
                    error = ex;
                }
                //脚本可能运行在启动时对话框的消息循环里：到主循环里再退出
                System.Windows.Forms.Timer exit = new System.Windows.Forms.Timer { Interval = 300 };
                exit.Tick += delegate { Application.Exit(); };
                exit.Start();
                // Exit is asked for now and again 300 ms later from the second timer, which then
                // runs in the main loop.
                Application.Exit();
            };
            timer.Start();
            // The entry point is invoked with no arguments, and Run continues only when that call
            // returns.
            typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
            if (error != null)
            {
                throw new Exception("场景失败", error);
            }
        }

        /// <summary>处理界面消息直到条件成立</summary>
        public static bool WaitFor(Func<bool> cond, int ms = 15000)
        {
            // Pumps messages every 20 ms so timers, including the dialog timer, keep running; the
            // condition is checked before the clock, so the default is 15 s.
            Stopwatch sw = Stopwatch.StartNew();
            while (!cond())
            {
                if (sw.ElapsedMilliseconds > ms)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static T Get<T>(object o, string name)
        {
            // GetField on the runtime type finds that type's own fields and public inherited ones,
            // not private fields of a base class; a wrong name gives null and a
            // NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            // Only non-public instance methods are found, so a public method name fails.
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>控件及其所有子控件</summary>
        public static Control[] Controls(Control c)
        {
            // Depth first, each control listed before its children, so OfType and First find the
            // outermost match first.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x))).ToArray();
        }

        public static void Click(MainForm f, string item)
        {
            // The menu item is fetched by its field name, and PerformClick raises its Click
            // without the mouse.
            Get<ToolStripMenuItem>(f, item).PerformClick();
        }

        /// <summary>像用户那样用鼠标（xdotool）点控件上的 p 处</summary>
        public static void Mouse(Control c, System.Drawing.Point p, int button)
        {
            // Converts the client point to screen coordinates for xdotool, where button 1 is left
            // and 3 is right.
            System.Drawing.Point at = c.PointToScreen(p);
            Harness.Xdotool("mousemove " + at.X + " " + at.Y + " click " + button);
        }

        /// <summary>在页面文本框的选中处右击，弹出程序的右键菜单后点其中的 item</summary>
        public static void RightMenu(MainForm f, TextBox t, string item)
        {
            ContextMenuStrip menu = Get<ContextMenuStrip>(f, "contextMenuStrip_InBrowser");
            // The point of the selection start, moved 3 px right and 5 px down, lands inside the
            // selected text so the right-click keeps the selection.
            System.Drawing.Point p = t.GetPositionFromCharIndex(t.SelectionStart);
            Mouse(t, new System.Drawing.Point(p.X + 3, p.Y + 5), 3);
            Assert.True(WaitFor(() => menu.Visible, 5000), "右键没有弹出程序的菜单");
            // The item's bounds are relative to the menu, so the click goes 30 px in from its left
            // edge and halfway down.
            System.Drawing.Rectangle r = Get<ToolStripMenuItem>(f, item).Bounds;
            Mouse(menu, new System.Drawing.Point(r.X + 30, r.Y + r.Height / 2), 1);
            // The menu closing confirms the click reached the item.
            Assert.True(WaitFor(() => !menu.Visible, 5000));
        }
    }
}
