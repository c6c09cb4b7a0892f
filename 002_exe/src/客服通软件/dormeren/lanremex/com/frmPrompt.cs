/*
 * Dialog shown after a download that displays where the file was saved and lets the user open the
 * file or its folder through the shell, or just close. The constructor keeps the path for both
 * open buttons. Each button closes the dialog only if the launch succeeds; otherwise it shows the
 * error and stays open.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace 客服通软件.dormeren.lanremex.com
{
    /// <summary>
    /// 下载完成提示：告诉用户文件保存的位置，可打开文件或所在文件夹
    /// </summary>
    public partial class frmPrompt : Form
    {
        private string filename;

        public frmPrompt(string filename)
        {
            InitializeComponent();
            this.filename = filename;
            this.lblMsg.Text = "文件已保存到：" + filename;
        }

        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(filename);
                this.Close();
            }
            catch (Exception er)
            {
                MessageBox.Show("打开文件失败：" + er.Message);
            }
        }

        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(Path.GetDirectoryName(filename));
                this.Close();
            }
            catch (Exception er)
            {
                MessageBox.Show("打开文件夹失败：" + er.Message);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
