/*
 * Runs MainForm as the main window and owns a shared startup window that other code updates
 * through FaceWriteInfo and closes through FaceClose. The startup window is created lazily on the
 * first FaceWriteInfo call and built again if it has been closed or disposed. It lives in a static
 * field that FaceClose clears.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace 客服通软件.dormeren.lanremex.com
{
    static class Program
    {
        //启动画面
        private static Form face;
        private static Label lblFaceInfo;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// 在启动画面中显示信息
        /// </summary>
        public static void FaceWriteInfo(string info)
        {
            if (face == null || face.IsDisposed)
            {
                face = new Form();
                face.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                face.StartPosition = FormStartPosition.CenterScreen;
                face.ClientSize = new Size(360, 80);
                face.ShowInTaskbar = false;
                face.TopMost = true;
                face.Text = "客服通";
                lblFaceInfo = new Label();
                lblFaceInfo.Dock = DockStyle.Fill;
                lblFaceInfo.TextAlign = ContentAlignment.MiddleCenter;
                face.Controls.Add(lblFaceInfo);
                face.Show();
            }
            lblFaceInfo.Text = info;
            // Refresh repaints immediately, so the new text appears even while the calling thread
            // is busy and not processing messages.
            face.Refresh();
        }

        /// <summary>
        /// 关闭启动画面（可在任意线程调用）
        /// </summary>
        public static void FaceClose()
        {
            Form f = face;
            if (f == null || f.IsDisposed)
            {
                return;
            }
            if (f.InvokeRequired)
            {
                // From another thread the call is posted to the form's UI thread, where it runs
                // again and reaches the close below.
                f.BeginInvoke(new MethodInvoker(FaceClose));
                return;
            }
            // The field is cleared before Close, so a later FaceWriteInfo builds a new window.
            face = null;
            f.Close();
        }
    }
}
