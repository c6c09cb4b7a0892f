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
            string dir = App.Config(string.Empty);
            string serverTxt = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "server.txt");
            File.WriteAllText(serverTxt, crm.Replace("http://", string.Empty));
            App.Run(main =>
            {
                Assert.False(File.Exists(serverTxt));
                Assert.True(App.WaitFor(() => App.Get<Label>(main, "lblState").Text == "完成"));
                Assert.True(App.Get<bool>(main, "HttpServerFound"));
                Assert.Equal(crm, ClientConfig.GetConfig().HttpServer);
                Assert.False(App.Get<Panel>(main, "panelLoading").Visible);
                // 没有客户宝：状态栏不显示
                Assert.False(App.Get<Label>(main, "lblKehubaoMsg").Visible);
                // 登录页被认出后：取得硬件码，并向厂商服务登记服务器地址
                Assert.True(App.WaitFor(() => GetHardCode.HardCode.Length == 32));
                Assert.True(App.WaitFor(() => Utils.GetHosts() != null));
                Assert.Equal("康乐诊所", ClientConfig.GetConfig().KehuName);
            });
        }
    }
}
