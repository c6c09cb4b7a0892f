/*
 * Shows a dialog only when the first argument is InputServerUrl, prefilled with the optional
 * second argument; any other or missing argument makes it exit without showing anything. On OK,
 * the trimmed address is written to server.txt beside this executable, and the main client
 * executable in the same folder is stopped and started again. Failures while saving or restarting
 * are logged and shown in a message box, not thrown.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using 客户端类库.dormeren.lanremex.com;

namespace FindServer
{
    static class Program
    {
        /// <summary>
        /// 用法：FindServer.exe InputServerUrl "服务器地址"
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length < 1 || args[0] != "InputServerUrl")
                return;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            using (InputServerUrlForm form = new InputServerUrlForm(args.Length > 1 ? args[1] : string.Empty))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    SaveAndRestart(form.ServerUrl);
                }
            }
        }

        /// <summary>
        /// 把地址写入客服通软件目录下的 server.txt，然后重启客服通软件
        /// </summary>
        static void SaveAndRestart(string serverUrl)
        {
            string dir = Path.GetDirectoryName(Application.ExecutablePath);
            try
            {
                File.WriteAllText(Path.Combine(dir, "server.txt"), serverUrl);
                // The running client is stopped only after server.txt has been written, so the
                // copy started next is launched after the new address is on disk.
                Utils.FindAndKillProcessByName("客服通软件");
                // The working directory is set to this launcher's folder, so relative paths in the
                // started process resolve there.
                ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(dir, "客服通软件.exe")) { WorkingDirectory = dir };
                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                Utils.LogException(ex, "FindServer.SaveAndRestart");
                MessageBox.Show("保存服务器地址或重启客服通失败：" + ex.Message, "客服通");
            }
        }
    }

    /// <summary>
    /// 手工输入服务器地址
    /// </summary>
    class InputServerUrlForm : Form
    {
        private Label lblTip;
        private TextBox txtServerUrl;
        private Button btnOK;
        private Button btnCancel;

        public InputServerUrlForm(string serverUrl)
        {
            InitializeComponent();
            txtServerUrl.Text = serverUrl;
        }

        public string ServerUrl
        {
            // Trimmed on read, so leading or trailing spaces typed in the box never reach
            // server.txt.
            get { return txtServerUrl.Text.Trim(); }
        }

        private void InitializeComponent()
        {
            this.lblTip = new Label();
            this.txtServerUrl = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblTip
            // 
            this.lblTip.AutoSize = true;
            this.lblTip.Location = new Point(12, 15);
            this.lblTip.Text = "请输入服务器地址：";
            // 
            // txtServerUrl
            // 
            this.txtServerUrl.Location = new Point(12, 40);
            this.txtServerUrl.Size = new Size(360, 21);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(216, 75);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 75);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "取消";
            // 
            // InputServerUrlForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 110);
            this.Controls.Add(this.lblTip);
            this.Controls.Add(this.txtServerUrl);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "客服通 - 手工输入服务器地址";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
