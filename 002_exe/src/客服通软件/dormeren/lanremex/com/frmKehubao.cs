/*
 * Lists the call recordings stored in a 录音 folder next to the executable and plays the one the
 * user selects. On load it goes through the date subfolders in descending name order and reads
 * each folder's _通话记录.txt log. Every valid tab-separated line becomes one list row, and the row's
 * Tag holds the full path of the audio file. The play button reads that Tag. One SoundPlayer field
 * is reused for every playback and is disposed when the form closes.
 */
using System;
using System.IO;
using System.Media;
using System.Windows.Forms;

namespace 客服通软件.dormeren.lanremex.com
{
    //录音管理：列出 StopRecord 写下的通话录音，可播放
    public partial class frmKehubao : Form
    {
        /// <summary>
        /// Shared by every play click, so starting a new recording first stops the previous one.
        /// </summary>
        private SoundPlayer player = new SoundPlayer();

        public frmKehubao()
        {
            InitializeComponent();
        }

        private void frmKehubao_Load(object sender, EventArgs e)
        {
            string recordRoot = Path.GetDirectoryName(Application.ExecutablePath) + "\\录音";
            // With no recording folder yet, the list simply stays empty.
            if (!Directory.Exists(recordRoot))
            {
                return;
            }
            //日期目录名为 yyyyMMdd，倒序即最新的日期在前
            string[] directories = Directory.GetDirectories(recordRoot);
            Array.Sort(directories);
            Array.Reverse(directories);
            foreach (string directory in directories)
            {
                string logFilename = directory + "\\_通话记录.txt";
                if (!File.Exists(logFilename))
                {
                    continue;
                }
                //每行：文件 \t 时长 \t 类型
                foreach (string line in File.ReadAllLines(logFilename))
                {
                    string[] parts = line.Split('\t');
                    // Blank lines and lines with fewer than three fields are skipped, and any
                    // fields after the third are ignored.
                    if (line.Trim() == string.Empty || parts.Length < 3)
                    {
                        continue;
                    }
                    string type = parts[2].Trim();
                    // in becomes 呼入 and out becomes 呼出; any other value is shown as written, so
                    // "transfer" stays "transfer".
                    type = type == "in" ? "呼入" : (type == "out" ? "呼出" : type);
                    ListViewItem item = new ListViewItem(new string[] { Path.GetFileName(directory), parts[0].Trim(), parts[1].Trim(), type });
                    // The columns show only names, so the Tag keeps the full path that
                    // btnPlay_Click needs.
                    item.Tag = directory + "\\" + parts[0].Trim();
                    listViewRecord.Items.Add(item);
                }
            }
        }

        //播放选中的录音
        private void btnPlay_Click(object sender, EventArgs e)
        {
            if (listViewRecord.SelectedItems.Count == 0)
            {
                MessageBox.Show("请先选择要播放的录音");
                return;
            }
            string filename = listViewRecord.SelectedItems[0].Tag as string;
            // The file may have been deleted since the list was loaded, so it is checked again
            // here.
            if (!File.Exists(filename))
            {
                MessageBox.Show("录音文件不存在：" + filename);
                return;
            }
            try
            {
                player.Stop();
                player.SoundLocation = filename;
                player.Play();
            }
            catch (Exception er)
            {
                MessageBox.Show("播放录音失败：" + er.Message);
            }
        }

        private void frmKehubao_FormClosed(object sender, FormClosedEventArgs e)
        {
            player.Stop();
            player.Dispose();
        }
    }
}
