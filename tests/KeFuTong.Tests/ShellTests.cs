// 浏览器外壳的工作（JOBS 1–7、15、16）：启动、登录页、服务器不可达、客户端头、菜单导航、退出
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using csExWB;
using Xunit;
using 客户端类库.dormeren.lanremex.com;
using 客服通软件.dormeren.lanremex.com;

namespace KeFuTong.Tests
{
    /// <summary>
    /// Each [Fact] starts a CRM server when it needs one, then runs the named Scenario_ method
    /// through Harness.Child with settings passed as NAME=value strings.
    /// </summary>
    public class ShellTests
    {
        [Fact]
        public void 启动_读server_txt_认出登录页_登记服务器()
        {
            using (Harness.Server crm = Harness.StartCrm())
            {
                Harness.Child("Scenario_Start", "CRM=" + crm.Url);
            }
        }

        public static void Scenario_Start()
        {
            string crm = Environment.GetEnvironmentVariable("CRM");
            // The server address is empty, so at startup the address has to come from server.txt.
            string dir = App.Config(string.Empty);
            string serverTxt = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "server.txt");
            File.WriteAllText(serverTxt, crm.Replace("http://", string.Empty));
            App.Run(main =>
            {
                // The file is deleted once it has been read.
                Assert.False(File.Exists(serverTxt));
                // "完成" in lblState marks the page as finished loading.
                Assert.True(App.WaitFor(() => App.Get<Label>(main, "lblState").Text == "完成"));
                Assert.True(App.Get<bool>(main, "HttpServerFound"));
                Assert.Equal(crm, ClientConfig.GetConfig().HttpServer);
                Assert.False(App.Get<Panel>(main, "panelLoading").Visible);
                // 没有客户宝：状态栏不显示
                Assert.False(App.Get<Label>(main, "lblKehubaoMsg").Visible);
                // 登录页被认出后：取得硬件码，并向厂商服务登记服务器地址
                Assert.True(App.WaitFor(() => GetHardCode.HardCode.Length == 32));
                // A non-null GetHosts shows that the server address was registered with the
                // service.
                Assert.True(App.WaitFor(() => Utils.GetHosts() != null));
                Assert.Equal("康乐诊所", ClientConfig.GetConfig().KehuName);
            });
        }

        [Fact]
        public void 启动_从旧的exe配置迁移服务器地址()
        {
            // An old-style "httpserver" key with host:port is added to the test executable's own
            // config file.
            string exeConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KeFuTong.Tests.exe.config");
            // Kept so the finally block can restore the file exactly.
            string saved = File.ReadAllText(exeConfig);
            // A leftover .old file from an earlier run would make the checks below pass on its
            // own, so it is removed first.
            File.Delete(exeConfig + ".old");
            using (Harness.Server crm = Harness.StartCrm())
            {
                try
                {
                    File.WriteAllText(exeConfig, saved.Replace("</configuration>", "<appSettings><add key=\"httpserver\" value=\"127.0.0.1:" + crm.Port + "\" /></appSettings></configuration>"));
                    Harness.Child("Scenario_OldConfig", "CRM=" + crm.Url);
                    // Migration renames the config to .old. The original must be gone, and the
                    // .old file must still hold the key.
                    Assert.False(File.Exists(exeConfig));
                    Assert.Contains("httpserver", File.ReadAllText(exeConfig + ".old"));
                }
                finally
                {
                    // Restored even on failure, because other tests use the same config file.
                    File.WriteAllText(exeConfig, saved);
                    File.Delete(exeConfig + ".old");
                }
            }
        }

        public static void Scenario_OldConfig()
        {
            // The server address is empty, so the only source is the old config entry.
            App.Config(string.Empty);
            App.Run(main =>
            {
                Assert.True(App.WaitFor(() => App.Get<bool>(main, "HttpServerFound")));
                Assert.Equal(Environment.GetEnvironmentVariable("CRM"), ClientConfig.GetConfig().HttpServer);
            });
        }

        [Fact]
        public void 服务器不可达_错误面板_重试_自动搜索()
        {
            // Nothing listens on this port at first. The scenario later starts the CRM server on
            // the same port to check retry.
            int port = Harness.FreePort();
            Harness.Child("Scenario_Unreachable", "PORT=" + port);
        }

        public static void Scenario_Unreachable()
        {
            int port = int.Parse(Environment.GetEnvironmentVariable("PORT"));
            App.Config("http://127.0.0.1:" + port);
            App.Run(main =>
            {
                Assert.True(App.Get<Panel>(main, "panelInError").Visible);
                // The error text must include the login URL that failed.
                Assert.Contains("URL : http://127.0.0.1:" + port + "/login.aspx", App.Get<TextBox>(main, "txtErrorMsg").Text);
                Assert.Contains("（请求登录出错）", App.Get<Label>(main, "lblErrorDetail").Text);
                // 网络错误：标红前两条方法
                Assert.Equal(System.Drawing.Color.Red, App.Get<Label>(main, "lblFangfa1").ForeColor);
                // Only the first two remedy labels are marked red, so lblErr3 keeps its colour.
                Assert.NotEqual(System.Drawing.Color.Red, App.Get<Label>(main, "lblErr3").ForeColor);
                Assert.False(App.Get<bool>(main, "HttpServerFound"));
                // 自动查找服务器换成了试用服务器
                Assert.Equal("http://trial.example", App.Get<ClientConfig>(main, "config").HttpServer);
                // 重试：重新载入当前地址
                cEXWB browser = App.Get<cEXWB>(main, "webBrowser");
                // The browser location is set to the unreachable address so that retry reloads it
                // once the server is up.
                browser.LocationUrl = "http://127.0.0.1:" + port + "/login.aspx";
                // The server starts on the same port only now, after the error page has been
                // shown.
                using (Harness.Server crm = Harness.StartCrm(port))
                {
                    // button1 is the retry button, and afterwards the page must load and the error
                    // panel must hide.
                    App.Get<Button>(main, "button1").PerformClick();
                    Assert.True(App.WaitFor(() => App.Get<Label>(main, "lblState").Text == "完成"));
                    Assert.False(App.Get<Panel>(main, "panelInError").Visible);
                    // The title is read from the MSHTML document interface of the loaded page.
                    Assert.Equal("医院用户登录", ((IfacesEnumsStructsClasses.IHTMLDocument2)browser.WebbrowserObject.Document).title);
                }
                // “自动搜索服务器，点击开始”
                App.Get<ClientConfig>(main, "config").HttpServer = string.Empty;
                // The address is cleared first so the search has to set it again. OnClick is
                // protected, so reflection raises the label's Click the way a user click would.
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(App.Get<Label>(main, "lblFangfa2"), new object[] { EventArgs.Empty });
                Assert.Equal("http://trial.example", App.Get<ClientConfig>(main, "config").HttpServer);
                Assert.Equal("http://trial.example/login.aspx", browser.LocationUrl);
            });
        }

        /// <summary>登录页认出并取得硬件码后运行 script</summary>
        private static void RunLoggedIn(Action<MainForm, cEXWB> script)
        {
            // Unlike Scenario_Start, the server address is configured directly.
            App.Config(Environment.GetEnvironmentVariable("CRM"));
            App.Run(main =>
            {
                // The script runs only after the server is found and the hardware code is
                // non-empty.
                Assert.True(App.WaitFor(() => App.Get<bool>(main, "HttpServerFound") && GetHardCode.HardCode.Length > 0));
                script(main, App.Get<cEXWB>(main, "webBrowser"));
            });
        }

        /// <summary>
        /// The first TextBox inside the browser control holds the page text.
        /// </summary>
        private static string PageText(cEXWB browser)
        {
            return browser.Controls.OfType<TextBox>().First().Text;
        }

        [Fact]
        public void 客户端头_GET头_POST字段_子框架()
        {
            using (Harness.Server crm = Harness.StartCrm())
            {
                Harness.Child("Scenario_Headers", "CRM=" + crm.Url);
            }
        }

        public static void Scenario_Headers()
        {
            RunLoggedIn((main, browser) =>
            {
                // The page echoes headers with a full-width colon "：".
                string code = "KFT-Client-Code：" + GetHardCode.HardCode;
                string pcName = "KFT-Client-PCName：" + Environment.MachineName;
                // 带子框架的页面：框架页也带上客户端头
                App.Click(main, "客户分组管理ToolStripMenuItem");
                string text = PageText(browser);
                // Splitting on the code and subtracting one counts occurrences. For "x C y C z",
                // there are 3 pieces, so the count is 2: one for the outer page and one for the
                // frame.
                Assert.Equal(2, text.Split(new[] { code }, StringSplitOptions.None).Length - 1);
                Assert.Contains(pcName, text);
                // 指向子框架的链接（target="kehuframe"）：只重新载入该框架，框架名找到后带上客户端头
                string crm = Environment.GetEnvironmentVariable("CRM");
                // Requests for /kehu.aspx in the server log are counted, and the link must add
                // exactly one.
                Func<int> loads = () => Utils.GetLogContent(crm).Split('\n').Count(l => l.Contains("GET /kehu.aspx"));
                int before = loads();
                // Clicks inside the 刷新客户列表 link.
                App.Mouse(App.Controls(browser).OfType<LinkLabel>().Single(l => l.Text == "刷新客户列表"), new System.Drawing.Point(5, 5), 1);
                Assert.True(App.WaitFor(() => loads() == before + 1));
                // The top-level URL and the page text must stay the same, which shows that only
                // the frame was reloaded.
                Assert.Equal(crm + "/kehugroup.aspx", browser.LocationUrl);
                Assert.Equal(text, PageText(browser));
                // 登录表单提交：客户端编号作为提交字段
                App.Call(main, "GoYYUrl", "/login.aspx");
                Button submit = App.Controls(browser).OfType<Button>().First();
                submit.PerformClick();
                // The posted form echoes the field name, the hardware code and the machine name.
                Assert.Contains("KFT-Client-Code", PageText(browser));
                Assert.Contains(GetHardCode.HardCode, PageText(browser));
                Assert.Contains(Environment.MachineName, PageText(browser));
            });
        }

        [Fact]
        public void 菜单导航到各个CRM页面()
        {
            using (Harness.Server crm = Harness.StartCrm())
            {
                Harness.Child("Scenario_Menus", "CRM=" + crm.Url);
            }
        }

        public static void Scenario_Menus()
        {
            RunLoggedIn((main, browser) =>
            {
                // Each pair is a menu item name and the path that the browser must then show under
                // CRM.
                string[][] items =
                {
                    new[] { "注销用户ToolStripMenuItem", "/logout.aspx" }, new[] { "客户管理ToolStripMenuItem", "/kehu.aspx" },
                    new[] { "客户跟进ToolStripMenuItem", "/kehugenjin.aspx" }, new[] { "消费记录管理ToolStripMenuItem", "/xiaofei.aspx" },
                    new[] { "客户照片管理ToolStripMenuItem", "/kehuzhaopian.aspx" }, new[] { "客户分组管理ToolStripMenuItem", "/kehugroup.aspx" },
                    new[] { "短信管理ToolStripMenuItem", "/sms.aspx" }, new[] { "发送新短信ToolStripMenuItem", "/sms.aspx?a=send" },
                    new[] { "系统设置ToolStripMenuItem", "/setting.aspx" }, new[] { "项目管理ToolStripMenuItem", "/xiangmu.aspx" },
                    new[] { "系统用户管理ToolStripMenuItem", "/useradmin.aspx" }, new[] { "用户角色管理ToolStripMenuItem", "/roleadmin.aspx" },
                    new[] { "科室管理ToolStripMenuItem", "/keshi.aspx" }, new[] { "医生管理ToolStripMenuItem", "/yisheng.aspx" }
                };
                foreach (string[] item in items)
                {
                    App.Click(main, item[0]);
                    Assert.Equal(Environment.GetEnvironmentVariable("CRM") + item[1], browser.LocationUrl);
                    // Every page must show the PCName header and report "完成" right after the
                    // click.
                    Assert.Contains("KFT-Client-PCName：" + Environment.MachineName, PageText(browser));
                    Assert.Equal("完成", App.Get<Label>(main, "lblState").Text);
                }
                // 菜单里的三个客户模块页面
                Assert.Contains(App.Get<ToolStripMenuItem>(main, "客户跟进ToolStripMenuItem"), App.Get<ToolStripMenuItem>(main, "客户模块ToolStripMenuItem").DropDownItems.Cast<ToolStripItem>());
                // 自动查找服务器
                App.Click(main, "重新查找服务器ToolStripMenuItem");
                // 重新查找服务器 switches to the address the search finds and loads its login page.
                Assert.Equal("http://trial.example", App.Get<ClientConfig>(main, "config").HttpServer);
                Assert.Equal("http://trial.example/login.aspx", browser.LocationUrl);
            });
        }

        [Fact]
        public void 页面右键菜单_复制剪切粘贴删除()
        {
            using (Harness.Server crm = Harness.StartCrm())
            {
                Harness.Child("Scenario_Edit", "CRM=" + crm.Url);
            }
        }

        public static void Scenario_Edit()
        {
            RunLoggedIn((main, browser) =>
            {
                // 用鼠标右击页面文字或表单输入框，点程序右键菜单里的项
                App.Click(main, "客户管理ToolStripMenuItem");
                TextBox page = browser.Controls.OfType<TextBox>().First();
                // The number's position is found on the customer page and its 11 characters are
                // selected.
                int at = page.Text.IndexOf("13812345678");
                page.Select(at, 11);
                App.RightMenu(main, page, "copy");
                Assert.Equal("13812345678", Clipboard.GetText());
                App.RightMenu(main, page, "cut");
                // Cut on page text must leave the text in place.
                Assert.Contains("13812345678", page.Text);
                // 表单输入框里：粘贴、剪切、删除，再提交
                App.Click(main, "发送新短信ToolStripMenuItem");
                // The second TextBox inside the browser is taken as the mobile field of the
                // send-message form.
                TextBox mobile = App.Controls(browser).OfType<TextBox>().Skip(1).First();
                // Paste uses the clipboard, which still holds the number copied above.
                App.RightMenu(main, mobile, "paste");
                Assert.Equal("13812345678", mobile.Text);
                mobile.Select(0, 3);
                App.RightMenu(main, mobile, "cut");
                // Cutting the first 3 characters turns 13812345678 into 12345678 and puts "138" on
                // the clipboard.
                Assert.Equal("12345678", mobile.Text);
                Assert.Equal("138", Clipboard.GetText());
                mobile.Select(0, 4);
                App.RightMenu(main, mobile, "delete");
                // Deleting the first 4 characters leaves "5678".
                Assert.Equal("5678", mobile.Text);
                App.Controls(browser).OfType<Button>().First().PerformClick();
                // The submitted form echoes "mobile 5678".
                Assert.True(App.WaitFor(() => PageText(browser).Contains("mobile 5678")));
            });
        }

        [Fact]
        public void 退出软件_注销后退出_关机消息也退出()
        {
            using (Harness.Server crm = Harness.StartCrm())
            {
                Harness.Child("Scenario_Exit", "CRM=" + crm.Url);
                // The exit scenario must have requested /logout.aspx, which the server log shows
                // once the child has finished.
                Assert.Contains("/logout.aspx", Utils.GetLogContent(crm.Url));
                Harness.Child("Scenario_EndSession", "CRM=" + crm.Url);
            }
        }

        public static void Scenario_Exit()
        {
            RunLoggedIn((main, browser) =>
            {
                App.Click(main, "退出软件ToolStripMenuItem");
                // Exiting hides the main form.
                Assert.False(main.Visible);
            });
        }

        public static void Scenario_EndSession()
        {
            RunLoggedIn((main, browser) =>
            {
                // A window message is built on the form's handle with zero parameters. WndProc is
                // protected, so reflection calls it directly on this thread.
                object[] args = { Message.Create(main.Handle, 0x11, IntPtr.Zero, IntPtr.Zero) };
                typeof(MainForm).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(main, args);
                // isExitApp must be set once the message has been handled.
                Assert.True(App.Get<bool>(main, "isExitApp"));
            });
        }
    }
}
