/*
 * Immutable pair of a source Uri and the local physical path to save it to, as frmDownload takes
 * them; both are set only through the constructor.
 */
using System;

namespace 客服通软件.dormeren.lanremex.com
{
    /// <summary>
    /// 要下载的文件：下载地址和保存到本地的文件名
    /// </summary>
    public class DownloadFileInfo
    {
        public DownloadFileInfo(Uri uri, string filename)
        {
            this.Uri = uri;
            this.FileName = filename;
        }

        /// <summary>
        /// 下载地址
        /// </summary>
        public Uri Uri { get; private set; }

        /// <summary>
        /// 保存到本地的文件名（物理路径）
        /// </summary>
        public string FileName { get; private set; }
    }
}
