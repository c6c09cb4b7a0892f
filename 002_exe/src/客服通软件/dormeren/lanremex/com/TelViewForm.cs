/*
 * Shows the caller's page for KehuId from httphost; both fields must be set before the form loads.
 */
using System;
using System.Windows.Forms;

namespace 客服通软件.dormeren.lanremex.com
{
    //来电弹屏：显示来电客户的资料页
    public partial class TelViewForm : Form
    {
        //来电客户编号
        public int KehuId;

        //CRM服务器地址 http://ip:端口
        public string httphost;

        public TelViewForm()
        {
            InitializeComponent();
        }

        private void TelViewForm_Load(object sender, EventArgs e)
        {
            Uri uri = new Uri(new Uri(httphost), "/telview.aspx?kehuid=" + KehuId);
            webBrowser.Navigate(uri.ToString());
        }
    }
}
