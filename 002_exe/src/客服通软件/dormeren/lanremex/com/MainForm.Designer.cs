using System.Windows.Forms;
namespace 客服通软件.dormeren.lanremex.com
{
    partial class MainForm
    {
        private const int WM_DEVICECHANGE = 0x219;

        private const int DBT_DEVICEARRIVAL = 0x8000;      // system detected a new device        

        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;  // device is gone  

        private const int WM_QUERYENDSESSION = 0x11;

        private const int WM_COPYDATA = 0x4A;


        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(客服通软件.dormeren.lanremex.com.MainForm));
            this.webBrowser = new csExWB.cEXWB();
            this.contextMenuStrip_InBrowser = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.本市电话拨号ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.外地电话拨号ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copy = new System.Windows.Forms.ToolStripMenuItem();
            this.cut = new System.Windows.Forms.ToolStripMenuItem();
            this.paste = new System.Windows.Forms.ToolStripMenuItem();
            this.delete = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIconContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem还原 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem注销 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem退出 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.用户模块ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.注销用户ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.客户模块ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.客户管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.客户跟进ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.消费记录管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.客户照片管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.客户分组管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.短信模块ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.短信管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.发送新短信ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.系统模块ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.系统设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.项目管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.系统用户管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.用户角色管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.科室管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.医生管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.重新查找服务器ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.手工输入服务器地址ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.客户宝ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.重新检测客户宝ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.录音管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.电话设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.开启客户宝ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关闭客户宝ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出软件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblMsg = new System.Windows.Forms.Label();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.lblKehubaoMsg = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelLoading = new System.Windows.Forms.Panel();
            this.progressBarLoading = new System.Windows.Forms.ProgressBar();
            this.pictureBoxLoading = new System.Windows.Forms.PictureBox();
            this.panelBG = new System.Windows.Forms.Panel();
            this.panelInError = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblErr1 = new System.Windows.Forms.Label();
            this.lblErr3 = new System.Windows.Forms.Label();
            this.lblErr2 = new System.Windows.Forms.Label();
            this.lblFangfa1 = new System.Windows.Forms.Label();
            this.linkFangfa3 = new System.Windows.Forms.LinkLabel();
            this.lblFangfa2 = new System.Windows.Forms.Label();
            this.lblErrorDetail = new System.Windows.Forms.Label();
            this.txtErrorMsg = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblErrorTitle = new System.Windows.Forms.Label();
            this.lblState = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTipLoading = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip_InBrowser.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoading)).BeginInit();
            this.panelBG.SuspendLayout();
            this.panelInError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Border3DEnabled = false;
            this.webBrowser.ContextMenuStrip = this.contextMenuStrip_InBrowser;
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.DocumentSource = "<HTML><HEAD></HEAD>\r\n<BODY></BODY></HTML>";
            this.webBrowser.DocumentTitle = "";
            this.webBrowser.DownloadActiveX = true;
            this.webBrowser.DownloadFrames = true;
            this.webBrowser.DownloadImages = true;
            this.webBrowser.DownloadJava = true;
            this.webBrowser.DownloadScripts = true;
            this.webBrowser.DownloadSounds = true;
            this.webBrowser.DownloadVideo = true;
            this.webBrowser.FileDownloadDirectory = "C:\\";
            this.webBrowser.IsLeftMouseClicked = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.LocationUrl = "about:blank";
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ObjectForScripting = null;
            this.webBrowser.OffLine = false;
            this.webBrowser.RegisterAsBrowser = false;
            this.webBrowser.RegisterAsDropTarget = false;
            this.webBrowser.RegisterForInternalDragDrop = true;
            this.webBrowser.ScrollBarsEnabled = true;
            this.webBrowser.SendSourceOnDocumentCompleteWBEx = false;
            this.webBrowser.Silent = false;
            this.webBrowser.Size = new System.Drawing.Size(1083, 576);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.Tag = "";
            this.webBrowser.TextSize = IfacesEnumsStructsClasses.TextSizeWB.MEDIUM;
            this.webBrowser.UseInternalDownloadManager = true;
            this.webBrowser.WBDOCDOWNLOADCTLFLAG = 112;
            this.webBrowser.WBDOCHOSTUIDBLCLK = IfacesEnumsStructsClasses.DOCHOSTUIDBLCLK.DEFAULT;
            this.webBrowser.WBDOCHOSTUIFLAG = 262276;
            this.webBrowser.FileDownloadExStart += new csExWB.FileDownloadExEventHandler(this.webBrowser_FileDownloadExStart);
            this.webBrowser.DocumentComplete += new csExWB.DocumentCompleteEventHandler(this.webBrowser_DocumentComplete);
            this.webBrowser.FileDownloadExProgress += new csExWB.FileDownloadExProgressEventHandler(this.webBrowser_FileDownloadExProgress);
            this.webBrowser.FileDownloadExEnd += new csExWB.FileDownloadExEndEventHandler(this.webBrowser_FileDownloadExEnd);
            this.webBrowser.ScriptError += new csExWB.ScriptErrorEventHandler(this.webBrowser_ScriptError);
            this.webBrowser.WBSecurityProblem += new csExWB.SecurityProblemEventHandler(this.webBrowser_WBSecurityProblem);
            this.webBrowser.FileDownloadExError += new csExWB.FileDownloadExErrorEventHandler(this.webBrowser_FileDownloadExError);
            this.webBrowser.WBContextMenu += new csExWB.ContextMenuEventHandler(this.webBrowser_WBContextMenu);
            this.webBrowser.NavigateError += new csExWB.NavigateErrorEventHandler(this.webBrowser_NavigateError);
            this.webBrowser.BeforeNavigate2 += new csExWB.BeforeNavigate2EventHandler(this.webBrowser_BeforeNavigate2);
            this.webBrowser.ProgressChange += new csExWB.ProgressChangeEventHandler(this.webBrowser_ProgressChange);
            // 
            // contextMenuStrip_InBrowser
            // 
            this.contextMenuStrip_InBrowser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.本市电话拨号ToolStripMenuItem,
            this.外地电话拨号ToolStripMenuItem,
            this.copy,
            this.cut,
            this.paste,
            this.delete});
            this.contextMenuStrip_InBrowser.Name = "contextMenuStrip_InBrowser";
            this.contextMenuStrip_InBrowser.Size = new System.Drawing.Size(158, 136);
            // 
            // 本市电话拨号ToolStripMenuItem
            // 
            this.本市电话拨号ToolStripMenuItem.Name = "本市电话拨号ToolStripMenuItem";
            this.本市电话拨号ToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.本市电话拨号ToolStripMenuItem.Text = "本市电话拨号";
            this.本市电话拨号ToolStripMenuItem.Click += new System.EventHandler(this.本市电话拨号ToolStripMenuItem_Click);
            // 
            // 外地电话拨号ToolStripMenuItem
            // 
            this.外地电话拨号ToolStripMenuItem.Name = "外地电话拨号ToolStripMenuItem";
            this.外地电话拨号ToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.外地电话拨号ToolStripMenuItem.Text = "外地电话拨号";
            this.外地电话拨号ToolStripMenuItem.Click += new System.EventHandler(this.外地电话拨号ToolStripMenuItem_Click);
            // 
            // copy
            // 
            this.copy.Name = "copy";
            this.copy.Size = new System.Drawing.Size(157, 22);
            this.copy.Text = "复制( Ctrl - C )";
            this.copy.Click += new System.EventHandler(this.copy_Click);
            // 
            // cut
            // 
            this.cut.Name = "cut";
            this.cut.Size = new System.Drawing.Size(157, 22);
            this.cut.Text = "剪切( Ctrl - X )";
            this.cut.Click += new System.EventHandler(this.cut_Click);
            // 
            // paste
            // 
            this.paste.Name = "paste";
            this.paste.Size = new System.Drawing.Size(157, 22);
            this.paste.Text = "粘贴( Ctrl - V )";
            this.paste.Click += new System.EventHandler(this.paste_Click);
            // 
            // delete
            // 
            this.delete.Name = "delete";
            this.delete.Size = new System.Drawing.Size(157, 22);
            this.delete.Text = "删除( Delete )";
            this.delete.Click += new System.EventHandler(this.delete_Click);
            // 
            // notifyIconContextMenuStrip
            // 
            this.notifyIconContextMenuStrip.Name = "notifyIconContextMenuStrip";
            this.notifyIconContextMenuStrip.Size = new System.Drawing.Size(61, 4);
            // 
            // toolStripMenuItem还原
            // 
            this.toolStripMenuItem还原.Name = "toolStripMenuItem还原";
            this.toolStripMenuItem还原.Size = new System.Drawing.Size(32, 19);
            // 
            // toolStripMenuItem注销
            // 
            this.toolStripMenuItem注销.Name = "toolStripMenuItem注销";
            this.toolStripMenuItem注销.Size = new System.Drawing.Size(32, 19);
            // 
            // toolStripMenuItem退出
            // 
            this.toolStripMenuItem退出.Name = "toolStripMenuItem退出";
            this.toolStripMenuItem退出.Size = new System.Drawing.Size(32, 19);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.用户模块ToolStripMenuItem,
            this.客户模块ToolStripMenuItem,
            this.短信模块ToolStripMenuItem,
            this.系统模块ToolStripMenuItem,
            this.客户宝ToolStripMenuItem,
            this.退出软件ToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1083, 25);
            this.menuStrip.TabIndex = 1;
            this.menuStrip.Text = "menuStrip1";
            // 
            // 用户模块ToolStripMenuItem
            // 
            this.用户模块ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.注销用户ToolStripMenuItem});
            this.用户模块ToolStripMenuItem.Name = "用户模块ToolStripMenuItem";
            this.用户模块ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.用户模块ToolStripMenuItem.Text = "用户模块";
            // 
            // 注销用户ToolStripMenuItem
            // 
            this.注销用户ToolStripMenuItem.Name = "注销用户ToolStripMenuItem";
            this.注销用户ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.注销用户ToolStripMenuItem.Text = "注销用户";
            this.注销用户ToolStripMenuItem.Click += new System.EventHandler(this.注销用户ToolStripMenuItem_Click);
            // 
            // 客户模块ToolStripMenuItem
            // 
            this.客户模块ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.客户管理ToolStripMenuItem,
            this.客户跟进ToolStripMenuItem,
            this.消费记录管理ToolStripMenuItem,
            this.客户照片管理ToolStripMenuItem,
            this.客户分组管理ToolStripMenuItem});
            this.客户模块ToolStripMenuItem.Name = "客户模块ToolStripMenuItem";
            this.客户模块ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.客户模块ToolStripMenuItem.Text = "客户模块";
            // 
            // 客户管理ToolStripMenuItem
            // 
            this.客户管理ToolStripMenuItem.Name = "客户管理ToolStripMenuItem";
            this.客户管理ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.客户管理ToolStripMenuItem.Text = "客户管理";
            this.客户管理ToolStripMenuItem.Click += new System.EventHandler(this.客户管理ToolStripMenuItem_Click);
            // 
            // 客户跟进ToolStripMenuItem
            // 
            this.客户跟进ToolStripMenuItem.Name = "客户跟进ToolStripMenuItem";
            this.客户跟进ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.客户跟进ToolStripMenuItem.Text = "客户跟进";
            this.客户跟进ToolStripMenuItem.Click += new System.EventHandler(this.客户跟进ToolStripMenuItem_Click);
            // 
            // 消费记录管理ToolStripMenuItem
            // 
            this.消费记录管理ToolStripMenuItem.Name = "消费记录管理ToolStripMenuItem";
            this.消费记录管理ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.消费记录管理ToolStripMenuItem.Text = "消费记录管理";
            this.消费记录管理ToolStripMenuItem.Click += new System.EventHandler(this.消费记录管理ToolStripMenuItem_Click);
            // 
            // 客户照片管理ToolStripMenuItem
            // 
            this.客户照片管理ToolStripMenuItem.Name = "客户照片管理ToolStripMenuItem";
            this.客户照片管理ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.客户照片管理ToolStripMenuItem.Text = "客户照片管理";
            this.客户照片管理ToolStripMenuItem.Click += new System.EventHandler(this.客户照片管理ToolStripMenuItem_Click);
            // 
            // 客户分组管理ToolStripMenuItem
            // 
            this.客户分组管理ToolStripMenuItem.Name = "客户分组管理ToolStripMenuItem";
            this.客户分组管理ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.客户分组管理ToolStripMenuItem.Text = "客户分组管理";
            this.客户分组管理ToolStripMenuItem.Click += new System.EventHandler(this.客户分组管理ToolStripMenuItem_Click);
            // 
            // 短信模块ToolStripMenuItem
            // 
            this.短信模块ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.短信管理ToolStripMenuItem,
            this.发送新短信ToolStripMenuItem});
            this.短信模块ToolStripMenuItem.Name = "短信模块ToolStripMenuItem";
            this.短信模块ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.短信模块ToolStripMenuItem.Text = "短信模块";
            // 
            // 短信管理ToolStripMenuItem
            // 
            this.短信管理ToolStripMenuItem.Name = "短信管理ToolStripMenuItem";
            this.短信管理ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.短信管理ToolStripMenuItem.Text = "短信管理";
            this.短信管理ToolStripMenuItem.Click += new System.EventHandler(this.短信管理ToolStripMenuItem_Click);
            // 
            // 发送新短信ToolStripMenuItem
            // 
            this.发送新短信ToolStripMenuItem.Name = "发送新短信ToolStripMenuItem";
            this.发送新短信ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.发送新短信ToolStripMenuItem.Text = "发送新短信";
            this.发送新短信ToolStripMenuItem.Click += new System.EventHandler(this.发送新短信ToolStripMenuItem_Click);
            // 
            // 系统模块ToolStripMenuItem
            // 
            this.系统模块ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.系统设置ToolStripMenuItem,
            this.项目管理ToolStripMenuItem,
            this.系统用户管理ToolStripMenuItem,
            this.用户角色管理ToolStripMenuItem,
            this.科室管理ToolStripMenuItem,
            this.医生管理ToolStripMenuItem,
            this.重新查找服务器ToolStripMenuItem,
            this.手工输入服务器地址ToolStripMenuItem});
            this.系统模块ToolStripMenuItem.Name = "系统模块ToolStripMenuItem";
            this.系统模块ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.系统模块ToolStripMenuItem.Text = "系统模块";
            // 
            // 系统设置ToolStripMenuItem
            // 
            this.系统设置ToolStripMenuItem.Name = "系统设置ToolStripMenuItem";
            this.系统设置ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.系统设置ToolStripMenuItem.Text = "系统设置";
            this.系统设置ToolStripMenuItem.Click += new System.EventHandler(this.系统设置ToolStripMenuItem_Click);
            // 
            // 项目管理ToolStripMenuItem
            // 
            this.项目管理ToolStripMenuItem.Name = "项目管理ToolStripMenuItem";
            this.项目管理ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.项目管理ToolStripMenuItem.Text = "项目管理";
            this.项目管理ToolStripMenuItem.Click += new System.EventHandler(this.项目管理ToolStripMenuItem_Click);
            // 
            // 系统用户管理ToolStripMenuItem
            // 
            this.系统用户管理ToolStripMenuItem.Name = "系统用户管理ToolStripMenuItem";
            this.系统用户管理ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.系统用户管理ToolStripMenuItem.Text = "系统用户管理";
            this.系统用户管理ToolStripMenuItem.Click += new System.EventHandler(this.系统用户管理ToolStripMenuItem_Click);
            // 
            // 用户角色管理ToolStripMenuItem
            // 
            this.用户角色管理ToolStripMenuItem.Name = "用户角色管理ToolStripMenuItem";
            this.用户角色管理ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.用户角色管理ToolStripMenuItem.Text = "用户角色管理";
            this.用户角色管理ToolStripMenuItem.Click += new System.EventHandler(this.用户角色管理ToolStripMenuItem_Click);
            // 
            // 科室管理ToolStripMenuItem
            // 
            this.科室管理ToolStripMenuItem.Name = "科室管理ToolStripMenuItem";
            this.科室管理ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.科室管理ToolStripMenuItem.Text = "科室管理";
            this.科室管理ToolStripMenuItem.Click += new System.EventHandler(this.科室管理ToolStripMenuItem_Click);
            // 
            // 医生管理ToolStripMenuItem
            // 
            this.医生管理ToolStripMenuItem.Name = "医生管理ToolStripMenuItem";
            this.医生管理ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.医生管理ToolStripMenuItem.Text = "医生管理";
            this.医生管理ToolStripMenuItem.Click += new System.EventHandler(this.医生管理ToolStripMenuItem_Click);
            // 
            // 重新查找服务器ToolStripMenuItem
            // 
            this.重新查找服务器ToolStripMenuItem.Name = "重新查找服务器ToolStripMenuItem";
            this.重新查找服务器ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.重新查找服务器ToolStripMenuItem.Text = "自动查找服务器";
            this.重新查找服务器ToolStripMenuItem.Click += new System.EventHandler(this.重新查找服务器ToolStripMenuItem_Click);
            // 
            // 手工输入服务器地址ToolStripMenuItem
            // 
            this.手工输入服务器地址ToolStripMenuItem.Name = "手工输入服务器地址ToolStripMenuItem";
            this.手工输入服务器地址ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.手工输入服务器地址ToolStripMenuItem.Text = "手工输入服务器地址";
            this.手工输入服务器地址ToolStripMenuItem.Click += new System.EventHandler(this.手工输入服务器地址ToolStripMenuItem_Click);
            // 
            // 客户宝ToolStripMenuItem
            // 
            this.客户宝ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.重新检测客户宝ToolStripMenuItem,
            this.录音管理ToolStripMenuItem,
            this.电话设置ToolStripMenuItem,
            this.开启客户宝ToolStripMenuItem,
            this.关闭客户宝ToolStripMenuItem});
            this.客户宝ToolStripMenuItem.Name = "客户宝ToolStripMenuItem";
            this.客户宝ToolStripMenuItem.Size = new System.Drawing.Size(56, 21);
            this.客户宝ToolStripMenuItem.Text = "客户宝";
            // 
            // 重新检测客户宝ToolStripMenuItem
            // 
            this.重新检测客户宝ToolStripMenuItem.Name = "重新检测客户宝ToolStripMenuItem";
            this.重新检测客户宝ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.重新检测客户宝ToolStripMenuItem.Text = "重新检测客户宝";
            this.重新检测客户宝ToolStripMenuItem.Click += new System.EventHandler(this.重新检测客户宝ToolStripMenuItem_Click);
            // 
            // 录音管理ToolStripMenuItem
            // 
            this.录音管理ToolStripMenuItem.Name = "录音管理ToolStripMenuItem";
            this.录音管理ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.录音管理ToolStripMenuItem.Text = "录音管理";
            this.录音管理ToolStripMenuItem.Click += new System.EventHandler(this.录音管理ToolStripMenuItem_Click);
            // 
            // 电话设置ToolStripMenuItem
            // 
            this.电话设置ToolStripMenuItem.Name = "电话设置ToolStripMenuItem";
            this.电话设置ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.电话设置ToolStripMenuItem.Text = "电话设置";
            this.电话设置ToolStripMenuItem.Click += new System.EventHandler(this.电话设置ToolStripMenuItem_Click);
            // 
            // 开启客户宝ToolStripMenuItem
            // 
            this.开启客户宝ToolStripMenuItem.Name = "开启客户宝ToolStripMenuItem";
            this.开启客户宝ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.开启客户宝ToolStripMenuItem.Text = "开启客户宝";
            this.开启客户宝ToolStripMenuItem.Click += new System.EventHandler(this.开启客户宝ToolStripMenuItem_Click);
            // 
            // 关闭客户宝ToolStripMenuItem
            // 
            this.关闭客户宝ToolStripMenuItem.Name = "关闭客户宝ToolStripMenuItem";
            this.关闭客户宝ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.关闭客户宝ToolStripMenuItem.Text = "关闭客户宝";
            this.关闭客户宝ToolStripMenuItem.Click += new System.EventHandler(this.关闭客户宝ToolStripMenuItem_Click);
            // 
            // 退出软件ToolStripMenuItem
            // 
            this.退出软件ToolStripMenuItem.Name = "退出软件ToolStripMenuItem";
            this.退出软件ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.退出软件ToolStripMenuItem.Text = "退出软件";
            this.退出软件ToolStripMenuItem.Click += new System.EventHandler(this.Exit);
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(13, 52);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(0, 12);
            this.lblMsg.TabIndex = 2;
            // 
            // lblKehubaoMsg
            // 
            this.lblKehubaoMsg.AutoSize = true;
            this.lblKehubaoMsg.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblKehubaoMsg.Location = new System.Drawing.Point(912, 0);
            this.lblKehubaoMsg.Margin = new System.Windows.Forms.Padding(0);
            this.lblKehubaoMsg.Name = "lblKehubaoMsg";
            this.lblKehubaoMsg.Padding = new System.Windows.Forms.Padding(0, 3, 100, 0);
            this.lblKehubaoMsg.Size = new System.Drawing.Size(141, 15);
            this.lblKehubaoMsg.TabIndex = 3;
            this.lblKehubaoMsg.Text = "未开启";
            this.lblKehubaoMsg.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelLoading);
            this.splitContainer1.Panel1.Controls.Add(this.panelBG);
            this.splitContainer1.Panel1.Controls.Add(this.webBrowser);
            this.splitContainer1.Panel1MinSize = 0;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lblState);
            this.splitContainer1.Panel2.Controls.Add(this.lblKehubaoMsg);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2MinSize = 0;
            this.splitContainer1.Size = new System.Drawing.Size(1083, 577);
            this.splitContainer1.SplitterDistance = 576;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 8;
            this.splitContainer1.TabStop = false;
            // 
            // panelLoading
            // 
            this.panelLoading.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelLoading.BackColor = System.Drawing.Color.White;
            this.panelLoading.Controls.Add(this.progressBarLoading);
            this.panelLoading.Controls.Add(this.pictureBoxLoading);
            this.panelLoading.Location = new System.Drawing.Point(318, 254);
            this.panelLoading.Name = "panelLoading";
            this.panelLoading.Size = new System.Drawing.Size(420, 106);
            this.panelLoading.TabIndex = 9;
            this.panelLoading.DoubleClick += new System.EventHandler(this.panelLoading_DoubleClick);
            // 
            // progressBarLoading
            // 
            this.progressBarLoading.Location = new System.Drawing.Point(8, 71);
            this.progressBarLoading.Name = "progressBarLoading";
            this.progressBarLoading.Size = new System.Drawing.Size(403, 23);
            this.progressBarLoading.TabIndex = 2;
            // 
            // pictureBoxLoading
            // 
            this.pictureBoxLoading.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLoading.Image")));
            this.pictureBoxLoading.InitialImage = null;
            this.pictureBoxLoading.Location = new System.Drawing.Point(8, 16);
            this.pictureBoxLoading.Name = "pictureBoxLoading";
            this.pictureBoxLoading.Size = new System.Drawing.Size(403, 41);
            this.pictureBoxLoading.TabIndex = 1;
            this.pictureBoxLoading.TabStop = false;
            // 
            // panelBG
            // 
            this.panelBG.BackColor = System.Drawing.Color.White;
            this.panelBG.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelBG.BackgroundImage")));
            this.panelBG.Controls.Add(this.panelInError);
            this.panelBG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBG.Location = new System.Drawing.Point(0, 0);
            this.panelBG.Name = "panelBG";
            this.panelBG.Size = new System.Drawing.Size(1083, 576);
            this.panelBG.TabIndex = 2;
            // 
            // panelInError
            // 
            this.panelInError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.panelInError.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelInError.Controls.Add(this.button1);
            this.panelInError.Controls.Add(this.pictureBox2);
            this.panelInError.Controls.Add(this.tableLayoutPanel1);
            this.panelInError.Controls.Add(this.lblErrorDetail);
            this.panelInError.Controls.Add(this.txtErrorMsg);
            this.panelInError.Controls.Add(this.label1);
            this.panelInError.Controls.Add(this.lblErrorTitle);
            this.panelInError.Location = new System.Drawing.Point(190, 27);
            this.panelInError.Name = "panelInError";
            this.panelInError.Size = new System.Drawing.Size(703, 526);
            this.panelInError.TabIndex = 4;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(609, 94);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "重试";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(164, 9);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(49, 49);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 3;
            this.pictureBox2.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 53.48485F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 46.51515F));
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label8, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblErr1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblErr3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblErr2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblFangfa1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.linkFangfa3, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblFangfa2, 1, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(24, 132);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45.54456F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 54.45544F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(660, 206);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.ForeColor = System.Drawing.Color.Red;
            this.label7.Location = new System.Drawing.Point(134, 13);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(85, 19);
            this.label7.TabIndex = 1;
            this.label7.Text = "可能原因";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.ForeColor = System.Drawing.Color.Red;
            this.label8.Location = new System.Drawing.Point(463, 13);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(85, 19);
            this.label8.TabIndex = 1;
            this.label8.Text = "解决方法";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblErr1
            // 
            this.lblErr1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblErr1.AutoSize = true;
            this.lblErr1.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblErr1.Location = new System.Drawing.Point(105, 61);
            this.lblErr1.Name = "lblErr1";
            this.lblErr1.Size = new System.Drawing.Size(143, 19);
            this.lblErr1.TabIndex = 1;
            this.lblErr1.Text = "1.服务器未开机";
            // 
            // lblErr3
            // 
            this.lblErr3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblErr3.AutoSize = true;
            this.lblErr3.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblErr3.Location = new System.Drawing.Point(48, 170);
            this.lblErr3.Name = "lblErr3";
            this.lblErr3.Size = new System.Drawing.Size(257, 19);
            this.lblErr3.TabIndex = 1;
            this.lblErr3.Text = "3.服务器系统故障或其他原因";
            // 
            // lblErr2
            // 
            this.lblErr2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblErr2.AutoSize = true;
            this.lblErr2.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblErr2.Location = new System.Drawing.Point(38, 115);
            this.lblErr2.Name = "lblErr2";
            this.lblErr2.Size = new System.Drawing.Size(277, 19);
            this.lblErr2.TabIndex = 1;
            this.lblErr2.Text = "2.服务器IP地址或机器名有变化";
            // 
            // lblFangfa1
            // 
            this.lblFangfa1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblFangfa1.AutoSize = true;
            this.lblFangfa1.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFangfa1.Location = new System.Drawing.Point(454, 61);
            this.lblFangfa1.Name = "lblFangfa1";
            this.lblFangfa1.Size = new System.Drawing.Size(104, 19);
            this.lblFangfa1.TabIndex = 1;
            this.lblFangfa1.Text = "打开服务器";
            // 
            // linkFangfa3
            // 
            this.linkFangfa3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.linkFangfa3.AutoSize = true;
            this.linkFangfa3.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkFangfa3.Location = new System.Drawing.Point(397, 170);
            this.linkFangfa3.Name = "linkFangfa3";
            this.linkFangfa3.Size = new System.Drawing.Size(218, 19);
            this.linkFangfa3.TabIndex = 3;
            this.linkFangfa3.TabStop = true;
            this.linkFangfa3.Text = "联系客服解决，点击查看";
            this.linkFangfa3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFangfa3_LinkClicked);
            // 
            // lblFangfa2
            // 
            this.lblFangfa2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblFangfa2.AutoSize = true;
            this.lblFangfa2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblFangfa2.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFangfa2.Location = new System.Drawing.Point(387, 115);
            this.lblFangfa2.Name = "lblFangfa2";
            this.lblFangfa2.Size = new System.Drawing.Size(237, 19);
            this.lblFangfa2.TabIndex = 1;
            this.lblFangfa2.Text = "自动搜索服务器，点击开始";
            this.lblFangfa2.Click += new System.EventHandler(this.lblFangfa2_Click);
            // 
            // lblErrorDetail
            // 
            this.lblErrorDetail.AutoSize = true;
            this.lblErrorDetail.BackColor = System.Drawing.Color.Transparent;
            this.lblErrorDetail.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblErrorDetail.ForeColor = System.Drawing.Color.Blue;
            this.lblErrorDetail.Location = new System.Drawing.Point(19, 354);
            this.lblErrorDetail.Name = "lblErrorDetail";
            this.lblErrorDetail.Size = new System.Drawing.Size(104, 19);
            this.lblErrorDetail.TabIndex = 1;
            this.lblErrorDetail.Text = "详细错误：";
            // 
            // txtErrorMsg
            // 
            this.txtErrorMsg.Location = new System.Drawing.Point(24, 388);
            this.txtErrorMsg.Multiline = true;
            this.txtErrorMsg.Name = "txtErrorMsg";
            this.txtErrorMsg.Size = new System.Drawing.Size(660, 219);
            this.txtErrorMsg.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(19, 92);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(409, 19);
            this.label1.TabIndex = 1;
            this.label1.Text = "可能的原因与解决方法(重点尝试标红的方法)：";
            // 
            // lblErrorTitle
            // 
            this.lblErrorTitle.AutoSize = true;
            this.lblErrorTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblErrorTitle.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblErrorTitle.ForeColor = System.Drawing.Color.Red;
            this.lblErrorTitle.Location = new System.Drawing.Point(219, 27);
            this.lblErrorTitle.Name = "lblErrorTitle";
            this.lblErrorTitle.Size = new System.Drawing.Size(226, 24);
            this.lblErrorTitle.TabIndex = 1;
            this.lblErrorTitle.Text = "载入页面时出现异常";
            this.lblErrorTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblState.Location = new System.Drawing.Point(0, 0);
            this.lblState.Name = "lblState";
            this.lblState.Padding = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.lblState.Size = new System.Drawing.Size(46, 15);
            this.lblState.TabIndex = 6;
            this.lblState.Text = "状态栏";
            this.lblState.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(1053, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(30, 0);
            this.panel1.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(82, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "正在打开网页...";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(46, 15);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(53, 47);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // toolTipLoading
            // 
            this.toolTipLoading.ForeColor = System.Drawing.SystemColors.Highlight;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1083, 602);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "[创美CRM软件]";
            this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.Move += new System.EventHandler(this.MainForm_SizeChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.contextMenuStrip_InBrowser.ResumeLayout(false);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.panelLoading.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoading)).EndInit();
            this.panelBG.ResumeLayout(false);
            this.panelInError.ResumeLayout(false);
            this.panelInError.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private csExWB.cEXWB webBrowser;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem 用户模块ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 注销用户ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 客户模块ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 客户管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 客户跟进ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 消费记录管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 客户照片管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 客户分组管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 短信模块ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 短信管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 发送新短信ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 系统模块ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 系统设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 项目管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 系统用户管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 用户角色管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 科室管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 医生管理ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip notifyIconContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem还原;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem注销;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem退出;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Label lblKehubaoMsg;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_InBrowser;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.ToolStripMenuItem 重新查找服务器ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 客户宝ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 重新检测客户宝ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 录音管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 电话设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 外地电话拨号ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 本市电话拨号ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 退出软件ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copy;
        private System.Windows.Forms.ToolStripMenuItem delete;
        private System.Windows.Forms.ToolStripMenuItem cut;
        private System.Windows.Forms.ToolStripMenuItem paste;
        private System.Windows.Forms.ToolStripMenuItem 手工输入服务器地址ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 开启客户宝ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 关闭客户宝ToolStripMenuItem;
        private System.Windows.Forms.Panel panelLoading;
        private System.Windows.Forms.PictureBox pictureBoxLoading;
        private System.Windows.Forms.ToolTip toolTipLoading;
        private System.Windows.Forms.Panel panelBG;
        private System.Windows.Forms.TextBox txtErrorMsg;
        private System.Windows.Forms.Label lblErrorTitle;
        private System.Windows.Forms.Label lblErrorDetail;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblErr3;
        private System.Windows.Forms.Label lblErr1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblErr2;
        private System.Windows.Forms.Label lblFangfa1;
        private System.Windows.Forms.LinkLabel linkFangfa3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Panel panelInError;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ProgressBar progressBarLoading;
        private System.Windows.Forms.Label lblFangfa2;
    }
}
