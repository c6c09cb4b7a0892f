/*
 * Download dialog that starts an asynchronous WebClient download once it is shown and moves the
 * progress bar from progress events. The completion event sets DialogResult, which closes the
 * dialog: OK on success, Cancel when cancelled, Abort on error. The Cancel button and closing the
 * window both request cancellation while a download runs, and the completion handler deletes the
 * partial file on cancel or error.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace 客服通软件.dormeren.lanremex.com
{
    /// <summary>
    /// 下载文件对话框：显示后开始下载，下载完成返回 OK，失败返回 Abort，取消返回 Cancel
    /// </summary>
    public partial class frmDownload : Form
    {
        private DownloadFileInfo info;
        private WebClient client;

        public frmDownload(DownloadFileInfo info, string title)
        {
            InitializeComponent();
            this.info = info;
            this.Text = title;
            this.lblTitle.Text = title;
        }

        /// <summary>
        /// Starting in Shown, not in the constructor, means the window is already visible when
        /// progress events begin to arrive.
        /// </summary>
        private void frmDownload_Shown(object sender, EventArgs e)
        {
            client = new WebClient();
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
            try
            {
                client.DownloadFileAsync(info.Uri, info.FileName);
            }
            catch (Exception)
            {
                // If the call throws before the download starts, setting Abort closes the dialog
                // at once.
                this.DialogResult = DialogResult.Abort;
            }
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Clamped to 0-100, the bar's default range.
            progressBar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
        }

        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The client is disposed first because each dialog runs only one download.
            client.Dispose();
            if (e.Cancelled || e.Error != null)
            {
                //删除没下载完的文件
                try { File.Delete(info.FileName); }
                catch (Exception) { }
            }
            if (e.Cancelled)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else if (e.Error != null)
            {
                //下载出错（文件不存在、连不上服务器等）
                this.DialogResult = DialogResult.Abort;
            }
            else
            {
                // The bar is set to 100 explicitly in case the last progress event reported less.
                progressBar.Value = 100;
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // While busy, this only requests cancellation; the completion handler then sets
            // Cancel, which closes the dialog.
            if (client != null && client.IsBusy)
            {
                client.CancelAsync();//下载结束事件里关闭窗口
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void frmDownload_FormClosing(object sender, FormClosingEventArgs e)
        {
            //点右上角关闭时也取消下载
            if (client != null && client.IsBusy)
            {
                client.CancelAsync();
            }
        }
    }
}
