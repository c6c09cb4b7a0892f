/*
 * Hosts the server's web pages in an embedded browser and drives a telephone device through
 * BriSDKLib. MainForm_Load settles the server address from server.txt, the old app settings or
 * ClientConfig. It then either calls AutoFindServer or calls KefutongStart, which opens
 * /login.aspx and the device. Device events come in as BRI_EVENT_MESSAGE window messages handled
 * in DefWndProc. Lifting the handset starts a per-channel WAV recording. Hanging up stops it, tags
 * the file with the number, reports it over HTTP and uploads it by FTP on a background thread. A
 * caller ID triggers a server lookup and a TelViewForm popup on its own thread. The per-channel
 * arrays are shared by these handlers and are rebuilt each time OpenDevice runs. BeforeNavigate2
 * re-issues page navigations with client-code headers or form fields. Download links are
 * intercepted by TryDownloadFile.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Text;
using 客户端类库.dormeren.lanremex.com;
using System.Collections.Specialized;

namespace 客服通软件.dormeren.lanremex.com
{
    public partial class MainForm : Form
    {
        //客户宝设备事件消息
        private const int BRI_EVENT_MESSAGE = 3024;

        //客户端配置(部分信息从服务端获取)
        protected ClientConfig config;

        //找到了客户端
        protected bool HttpServerFound = false;

        //客户宝通道数
        private int iChannelCount;

        //客户宝设备是否已打开
        public bool bOpen;

        /// <summary>
        /// Recording handle per channel, as returned by QNV_RecordFile. A negative value means the
        /// last start failed. EndTalk resets it to 0, and a fresh array from OpenDevice also starts
        /// at 0.
        /// </summary>
        private int[] arrRecordFileHandle;
        /// <summary>
        /// Holds "来电：" or "拨出：" followed by the number for each channel. StartRecord and StopRecord
        /// read the prefix to choose "in" or "out", and StopRecord drops its three characters to
        /// get the number.
        /// </summary>
        private string[] arrInOutNum;
        /// <summary>
        /// Full path of the channel's current WAV file. EndTalk empties it, and StopRecord returns
        /// early while it is empty, so a second hang-up style event does not report the same call
        /// twice.
        /// </summary>
        private string[] arrFilename;
        /// <summary>
        /// Time each channel's recording started. StopRecord subtracts it from the current time to
        /// get the call length.
        /// </summary>
        private DateTime[] arrRecordingTime;

        /// <summary>
        /// Set on the first WM_QUERYENDSESSION so that a repeated message requests Application.Exit
        /// only once.
        /// </summary>
        private bool isExitApp;

        /// <summary>
        /// Three-character prefixes that get a hyphen after the third character in FormatInNum and
        /// FormatOutNum. Any other number starting with 0 gets the hyphen after the fourth
        /// character.
        /// </summary>
        private string[] tqcodes = { "010", "020", "021", "022", "023", "024", "025", "027", "028", "029" };

        /// <summary>
        /// Stays true until the first completed non-blank document or the first navigation error.
        /// It gates the splash messages, the login-page detection and the startup error panel, so
        /// those run once per launch.
        /// </summary>
        private bool IsFirstRun = true;

        public MainForm()
        {
            //参数 "/?" TC板模式
            string[] args = System.Environment.GetCommandLineArgs();
            // GetCommandLineArgs puts the executable path at index 0, so the full UI is built only
            // when at most one extra argument is passed.
            if (args.Length <= 2)
            {
                InitializeComponent();
                // A static Control property, so it turns off WinForms' check for control access
                // from non-UI threads for every control in the process, not only this form.
                CheckForIllegalCrossThreadCalls = false;
                // Catches exceptions escaping any thread in the domain. The handler only closes
                // the splash and logs; it does not stop the process from ending.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            }
            webBrowser.Silent = true;
        }

        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The whole handler is wrapped in a catch-all so that a failure while closing the
            // splash or logging cannot raise a second exception from inside the handler.
            try
            {
                Program.FaceClose();
                Exception er = e.ExceptionObject as Exception;
                Utils.LogException(er, "MainForm.CurrentDomain_UnhandledException");
            }
            catch
            {
            }
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                // WM_QUERYENDSESSION arrives when Windows asks whether the session may end. Exit
                // is requested here, but the message still goes on to base.WndProc below so the
                // default reply is produced.
                if (m.Msg == WM_QUERYENDSESSION)   //关闭系统消息
                {
                    if (!isExitApp)
                    {
                        isExitApp = true;
                        Application.Exit();
                    }
                }

                try
                {
                    // Kept in its own try so an exception from default processing of one message
                    // is logged instead of leaving the override.
                    base.WndProc(ref m);
                }
                catch (Exception ep)
                {
                    Utils.LogException(ep, "MainForm.WndProc base.WndProc(ref m)");
                }
            }
            catch (Exception er)
            {
                Utils.LogException(er, "MainForm.WndProc");
            }
        }

        #region 客户宝

        /// <summary>
        /// Returns true only when OpenDevice leaves bOpen set. In that case the status label also
        /// changes. An exception from the SDK counts as failure, and bOpen stays false.
        /// </summary>
        private bool KehuBaoInit()
        {
            try
            {
                bOpen = false;
                OpenDevice();
            }
            catch (Exception er)
            {
                Utils.LogException(er, "MainForm.KehuBaoInit OpenDevice ");
                return false;
            }
            if (bOpen)
            {
                ChangeKehubaoMsg("已开启");
                return true;
            }
            return false;
        }

        private void KehuBaoStop()
        {
            // The label reads "已停止" even if CloseDevice throws, because that exception is
            // swallowed.
            ShowMsg("服务停止");
            ChangeKehubaoMsg("已停止");
            try
            {
                CloseDevice();
            }
            catch
            {
            }
        }

        //格式化来电号码
        private string FormatInNum(string num)
        {
            // Drops one leading character when the number starts with 9, or with 01 but not 010.
            // For example "913912345678" becomes "13912345678", and "013912345678" also becomes
            // "13912345678".
            if (num.StartsWith("9") || (num.StartsWith("01") && !num.StartsWith("010")))
            {
                num = num.Substring(1);
            }
            if (!num.StartsWith("0"))
            {
                // A number of 6 to 8 digits with no leading 0 is treated as local and gets the
                // configured area code. With DiallingCode "0571", "88886666" becomes
                // "0571-88886666". An 11-digit number without 0 is left as it is.
                if (num.Length >= 6 && num.Length <= 8)
                {
                    num = config.DiallingCode + "-" + num;
                }
            }
            else if (num.Length > 9)
            {
                // Numbers that start with 0 and have more than 9 characters get a hyphen after the
                // area code. "02188886666" matches tqcodes and becomes "021-88886666", while
                // "057188886666" becomes "0571-88886666". Numbers of 9 characters or fewer are
                // returned unchanged.
                string areaCode = num.Substring(0, 3);
                if (Array.IndexOf<string>(tqcodes, areaCode) > -1)
                {
                    num = num.Insert(3, "-");
                }
                else
                {
                    num = num.Insert(4, "-");
                }
            }
            return num;
        }

        //来电弹屏
        private void PopWindow(string telSn, string telNum, int iChannelNum)
        {
            // Every non-digit is removed first. If nothing is left there is no lookup, and
            // arrInOutNum keeps the raw text DefWndProc stored.
            telNum = Regex.Replace(telNum, @"[^\d]+", string.Empty);
            if (string.IsNullOrEmpty(telNum))
            {
                return;
            }
            telNum = FormatInNum(telNum);
            // Overwrites the raw caller ID with the formatted one, so StopRecord later puts the
            // hyphenated number into the recording's file name.
            arrInOutNum[iChannelNum] = "来电：" + telNum;
            if (config.IsDebug)
            {
                Utils.Log("处理后的来电号码：" + telNum, "MainForm.PopWindow line 121");
            }
            // The path starts with "/", so combining it with HttpServer replaces any path in the
            // configured address and keeps only scheme, host and port.
            Uri serverUri = new Uri(config.HttpServer);
            // The sn parameter is an MD5 over the device value, a fixed string and the formatted
            // number, joined by hyphens. It is sent next to t and m, which carry the same two
            // inputs.
            string sign = Utils.MD5(telSn + "-<SIGN_SALT>-" + telNum);
            string url = new Uri(serverUri, "/do.ashx?action=callsnotice&t=" + Utils.UrlEncode(telSn) + "&m=" + Utils.UrlEncode(telNum) + "&sn=" + sign).ToString();
            ShowMsg("取用户:" + url);
            string kehuId = Utils.GetPage(url, Encoding.UTF8);
            // The reply body must parse to a positive integer. StrToInt falls back to -1, so an
            // empty, non-numeric or zero reply opens no popup.
            if (!string.IsNullOrEmpty(kehuId) && Utils.StrToInt(kehuId, -1) > 0 && config != null && !string.IsNullOrEmpty(config.HttpServer))
            {
                // Each popup gets its own STA thread and message loop through Application.Run, so
                // the main form keeps processing device messages. Because the thread is a
                // background thread, it does not keep the process alive.
                System.Threading.Thread thView = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(OpenTelView));
                thView.IsBackground = true;
                thView.SetApartmentState(System.Threading.ApartmentState.STA);
                thView.Start(kehuId);
            }
        }

        private void OpenTelView(object obj)
        {
            // The argument is the reply string already checked above to be a positive integer, so
            // int.Parse does not see other text here.
            int kehuId = int.Parse(obj.ToString());
            TelViewForm view = new TelViewForm();
            view.KehuId = kehuId;
            view.httphost = config.HttpServer;
            Application.Run(view);
        }

        private void OpenDevice()
        {
            bOpen = false;
            // Both SDK calls must return a positive value, otherwise bOpen stays false and nothing
            // else in the method runs.
            if (BriSDKLib.QNV_OpenDevice(0, 0, "") <= 0 || BriSDKLib.QNV_DevInfo(0, 7) <= 0)
            {
                ShowMsg("打开失败!");
                return;
            }
            bOpen = true;
            iChannelCount = BriSDKLib.QNV_DevInfo(-1, 7);
            ShowMsg("设备有" + iChannelCount + "条通道");
            // All four per-channel arrays are reallocated on every open, which clears any state
            // from before; EndTalk relies on this when it closes and reopens the device.
            arrRecordFileHandle = new int[iChannelCount];
            arrInOutNum = new string[iChannelCount];
            arrFilename = new string[iChannelCount];
            arrRecordingTime = new DateTime[iChannelCount];
            for (short channel = 0; channel < iChannelCount; channel++)
            {
                // Passes this form's window handle to the SDK for each channel; DefWndProc expects
                // the device's events to arrive as BRI_EVENT_MESSAGE on that handle. The channel
                // is a short because the SDK signatures take short.
                BriSDKLib.QNV_Event(channel, 30, this.Handle.ToInt32(), "", new StringBuilder(0), 0);
                BriSDKLib.QNV_SetParam(channel, 9, 70);
            }
        }

        public static string FromUnicodeByteArray(byte[] characters)
        {
            UnicodeEncoding encoding = new UnicodeEncoding();
            return encoding.GetString(characters);
        }

        public static string FromASCIIByteArray(byte[] characters)
        {
            // szData is a fixed byte buffer, so callers trim trailing NUL characters from the
            // result. ASCIIEncoding turns any byte above 127 into '?'.
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetString(characters);
        }

        protected override void DefWndProc(ref Message m)
        {
            // While the device is closed, every message goes straight to base.DefWndProc, and the
            // status label is hidden again each time a message arrives.
            if (!bOpen)
            {
                HideKehubao();
                try
                {
                    base.DefWndProc(ref m);
                }
                catch (Exception er)
                {
                    Utils.LogException(er, "MainForm.DefWndProc err 1");
                }
                return;
            }
            if (m.Msg == BRI_EVENT_MESSAGE)
            {
                BriSDKLib.TBriEvent_Data EventData;
                try
                {
                    // LParam points to a TBriEvent_Data block owned by the SDK. PtrToStructure
                    // copies it into a managed struct, and if that copy fails the message is
                    // dropped.
                    EventData = (BriSDKLib.TBriEvent_Data)Marshal.PtrToStructure(m.LParam, typeof(BriSDKLib.TBriEvent_Data));
                }
                catch (Exception er)
                {
                    Utils.LogException(er, "MainForm.DefWndProc() EventData 赋值");
                    return;
                }
                string strValue = "";
                if (config.IsDebug)
                {
                    Utils.Log("EventData.lEventType=" + EventData.lEventType, "BRI_EVENT_MESSAGE");
                }
                // Dispatch by event code, using the meanings the status strings give. Off-hook (1)
                // starts recording. Hang-up (2), remote hang-up (17) and busy tone (18) stop
                // recording and reset the channel. Flash-hook end (24) does both, so each segment
                // gets its own file. Caller ID (4) starts the popup, dialled digits (20) are
                // stored as outgoing, and ringback (21) and 6 open the speaker.
                switch (EventData.lEventType)
                {
                    case 1:
                        strValue = "通道" + EventData.uChannelID.ToString() + "：电话机摘机";
                        // At off-hook on an outgoing call, arrInOutNum is usually still empty, so
                        // the file is typed "out". For an incoming call the caller ID from code 4
                        // came earlier, so the file is typed "in".
                        StartRecord(EventData.uChannelID);
                        CloseSpeaker(EventData.uChannelID);
                        break;
                    case 2:
                        strValue = "通道" + EventData.uChannelID.ToString() + "：电话机挂机";
                        StopRecord(EventData.uChannelID);
                        // EndTalk closes and reopens the whole device, which rebuilds every
                        // channel's arrays, not only this one.
                        EndTalk(EventData.uChannelID);
                        break;
                    case 24:
                        strValue = "通道" + EventData.uChannelID.ToString() + "：拍叉簧结束";
                        StopRecord(EventData.uChannelID);
                        EndTalk(EventData.uChannelID);
                        StartRecord(EventData.uChannelID);
                        CloseSpeaker(EventData.uChannelID);
                        break;
                    case 3:
                        strValue = "通道" + EventData.uChannelID.ToString() + "：来电响铃";
                        break;
                    case 4:
                        {
                            // The raw number is stored before PopWindow runs, so the call still
                            // has a number when PopWindow returns early or fails.
                            string inNum = FromASCIIByteArray(EventData.szData).TrimEnd('\0');
                            arrInOutNum[EventData.uChannelID] = "来电：" + inNum;
                            // A device value from QNV_DevInfo for this channel, turned into text,
                            // is what PopWindow sends as t and signs.
                            string telSn = BriSDKLib.QNV_DevInfo(EventData.uChannelID, 6).ToString();
                            PopWindow(telSn, inNum, EventData.uChannelID);
                            break;
                        }
                    case 5:
                        strValue = "通道" + EventData.uChannelID.ToString() + "：停止呼入，产生一个未接电话 ";
                        break;
                    case 15:
                        strValue = "通道" + EventData.uChannelID.ToString() + "：接收到按键 " + FromASCIIByteArray(EventData.szData);
                        break;
                    case 17:
                        strValue = "通道" + EventData.uChannelID.ToString() + "：远程挂机 ";
                        StopRecord(EventData.uChannelID);
                        EndTalk(EventData.uChannelID);
                        break;
                    case 18:
                        strValue = "通道" + EventData.uChannelID.ToString() + "：接收到忙音,线路已经断开 ";
                        StopRecord(EventData.uChannelID);
                        EndTalk(EventData.uChannelID);
                        break;
                    case 19:
                        strValue = "通道" + EventData.uChannelID.ToString() + "：检测到拨号音 ";
                        break;
                    case 20:
                        {
                            strValue = "通道" + EventData.uChannelID.ToString() + "：电话机拨号 " + FromASCIIByteArray(EventData.szData);
                            // Only the trimmed copy is stored; StopRecord formats it with
                            // FormatOutNum later. The status text uses the untrimmed buffer.
                            string outNum = FromASCIIByteArray(EventData.szData).TrimEnd('\0');
                            arrInOutNum[EventData.uChannelID] = "拨出：" + outNum;
                            break;
                        }
                    case 21:
                        strValue = "通道" + EventData.uChannelID.ToString() + "：拨号后接收到回铃音 ";
                        OpenSpeaker(EventData.uChannelID);
                        break;
                    case 199:
                        // Code 199 produces a status text only when lResult is 3; other results
                        // fall through silently.
                        if (EventData.lResult == 3)
                        {
                            strValue = "通道" + EventData.uChannelID.ToString() + "：设备可能被移除 ";
                        }
                        break;
                    case 6:
                        OpenSpeaker(EventData.uChannelID);
                        break;
                }
                // While the device is open, BRI_EVENT_MESSAGE never reaches base.DefWndProc,
                // whether or not a status text was produced. The return only skips the end of the
                // method.
                if (strValue.Length > 0)
                {
                    ShowMsg(strValue);
                    return;
                }
            }
            else
            {
                try
                {
                    base.DefWndProc(ref m);
                }
                catch (Exception er)
                {
                    Utils.LogException(er, "MainForm.DefWndProc err 2");
                }
            }
        }

        private void OpenSpeaker(int iChannelNum)
        {
            BriSDKLib.QNV_SetDevCtrl((short)iChannelNum, 4, 1);
        }

        private void CloseSpeaker(int iChannelNum)
        {
            BriSDKLib.QNV_SetDevCtrl((short)iChannelNum, 4, 0);
        }

        /// <summary>
        /// Clears the channel's handle, number and file name, then closes the device and reopens it
        /// after a one-second Thread.Sleep. That sleep runs on the thread handling the window
        /// message. If reopening fails, bOpen stays false and later messages hide the status label.
        /// </summary>
        private void EndTalk(int iChannelNum)
        {
            arrRecordFileHandle[iChannelNum] = 0;
            arrInOutNum[iChannelNum] = string.Empty;
            arrFilename[iChannelNum] = string.Empty;
            BriSDKLib.QNV_SetDevCtrl((short)iChannelNum, 2, 0);
            CloseDevice();
            System.Threading.Thread.Sleep(1000);
            OpenDevice();
        }

        private void CloseDevice()
        {
            // Guarded by bOpen, so a second call does nothing and does not log "关闭设备成功" again.
            if (bOpen)
            {
                BriSDKLib.QNV_CloseDevice(255, 0);
                ShowMsg("关闭设备成功");
                bOpen = false;
            }
        }

        private void DialUp(int iChannelNum, string num)
        {
            if (!bOpen)
            {
                ShowMsg("设备连接错");
                return;
            }
            if (iChannelNum < 0)
            {
                ShowMsg("请选择通道号");
                return;
            }
            // Any result other than exactly 1 from this query is treated as a busy line, and
            // nothing is dialled.
            if (BriSDKLib.QNV_General((short)iChannelNum, 73, 0, string.Empty) != 1)
            {
                ShowMsg("占线中，请稍候再拨");
                MessageBox.Show("占线中，请稍候再拨");
                return;
            }
            // Removes hyphens, parentheses, ASCII whitespace and the full-width space U+3000. For
            // example "(0571) 8888-6666" becomes "057188886666".
            num = Regex.Replace(num, @"[\-\(\)\s\u3000]+", string.Empty);
            OpenSpeaker(iChannelNum);
            // The number is stored for the recording before any area-code stripping or prefixing,
            // so file names and server reports hold what the user selected.
            arrInOutNum[iChannelNum] = "拨出：" + num;
            // With DiallingCode "0571", "057188886666" is dialled as "88886666". With DiallingIP
            // "17951", "02188886666" becomes "1795102188886666". Numbers without a leading 0, or
            // with no DiallingCode set, pass through unchanged.
            if (!string.IsNullOrEmpty(config.DiallingCode) && num.StartsWith("0"))
            {
                if (num.StartsWith(config.DiallingCode))
                {
                    num = num.Substring(config.DiallingCode.Length);
                }
                else if (!string.IsNullOrEmpty(config.DiallingIP))
                {
                    num = config.DiallingIP + num;
                }
            }
            if (!string.IsNullOrEmpty(config.DiallingPrefix))
            {
                // With DiallingPrefix "9", "88886666" becomes "9,,88886666". The call below then
                // adds one more leading comma, so the SDK receives ",9,,88886666".
                num = config.DiallingPrefix + ",," + num;
            }
            if (BriSDKLib.QNV_General((short)iChannelNum, 1, 0, "," + num) <= 0)
            {
                MessageBox.Show("拨号失败:" + num);
                return;
            }
            MessageBox.Show("正在拨号:" + num + "，请拿起电话话筒");
        }

        private void StartRecord(int iChannelNum)
        {
            ShowMsg("channel " + iChannelNum.ToString() + " 开始录音");
            DateTime now = DateTime.Now;
            // Recordings go into one folder per day under the executable's folder, "录音\yyyyMMdd",
            // which is created on demand.
            string recordDirectory = Path.GetDirectoryName(Application.ExecutablePath) + "\\录音\\" + now.ToString("yyyyMMdd");
            if (!Directory.Exists(recordDirectory))
            {
                Directory.CreateDirectory(recordDirectory);
            }
            string type = string.Empty;
            if (string.IsNullOrEmpty(arrInOutNum[iChannelNum]))
            {
                type = "out";
            }
            else if (arrInOutNum[iChannelNum] != null)
            {
                type = arrInOutNum[iChannelNum].StartsWith("来电") ? "in" : "out";
            }
            // The name is hour, minute and second, then the channel and type, separated by
            // apostrophes. Channel 0 answering at 09:05:07 gives "09'05'07'0_in.wav".
            arrFilename[iChannelNum] = recordDirectory + "\\"
                + now.Hour.ToString().PadLeft(2, '0') + "'"
                + now.Minute.ToString().PadLeft(2, '0') + "'"
                + now.Second.ToString().PadLeft(2, '0') + "'"
                + iChannelNum + "_" + type + ".wav";
            ShowMsg("StartRecord文件名：" + arrFilename[iChannelNum]);
            // Any handle 0 or above is first sent the same stop command StopRecord uses. This ends
            // a recording still open on the channel, and with the initial 0 handle the command is
            // also sent.
            if (arrRecordFileHandle[iChannelNum] >= 0)
            {
                BriSDKLib.QNV_RecordFile((short)iChannelNum, 9, arrRecordFileHandle[iChannelNum], 0, string.Empty);
            }
            arrRecordFileHandle[iChannelNum] = BriSDKLib.QNV_RecordFile((short)iChannelNum, 1, 0, 1, arrFilename[iChannelNum]);
            // On a negative handle the failure is only logged, and arrRecordingTime keeps its old
            // value; StopRecord will then return early because the handle is negative.
            if (arrRecordFileHandle[iChannelNum] < 0)
            {
                RecordingLog("录音失败请检测路径" + arrFilename[iChannelNum]);
                return;
            }
            arrRecordingTime[iChannelNum] = DateTime.Now;
        }

        //通知服务端录音记录
        protected void RecordToServer(录音参数类 recParm)
        {
            int iChannelNum = recParm.ChannelNum;
            // Returns quietly when config or the channel arrays are not set up yet.
            if (config == null || arrInOutNum == null || iChannelNum > arrInOutNum.Length)
            {
                return;
            }
            // HttpServer is concatenated directly here, unlike in PopWindow, so any path or
            // trailing slash in the configured address stays in the URL.
            string url = config.HttpServer + "/do.ashx?action=RecordToServer&totalsec=" + Utils.UrlEncode(recParm.TotalSeconds.ToString())
                + "&type=" + Utils.UrlEncode(recParm.Type)
                + "&num=" + Utils.UrlEncode(recParm.Num)
                + "&filename=" + Utils.UrlEncode(recParm.RemoteFilename);
            if (config.IsDebug)
            {
                Utils.Log("RecordToServer:" + url, "MainForm.RecordToServer line 546");
            }
            try
            {
                // The reply is ignored; a failed request is only logged and does not stop the
                // upload that follows.
                Utils.GetPage(url, Encoding.UTF8);
            }
            catch (Exception er)
            {
                Utils.LogException(er, "MainForm.RecordToServer line 555");
            }
        }

        //格式化拨出号码
        private string FormatOutNum(string num)
        {
            // Same formatting as FormatInNum, except that a leading 9 is kept. "013912345678"
            // becomes "13912345678", and "88886666" with DiallingCode "0571" becomes
            // "0571-88886666".
            if (num.StartsWith("01") && !num.StartsWith("010"))
            {
                num = num.Substring(1);
            }
            if (!num.StartsWith("0"))
            {
                if (num.Length >= 6 && num.Length <= 8)
                {
                    num = config.DiallingCode + "-" + num;
                }
            }
            else if (num.Length > 9)
            {
                string areaCode = num.Substring(0, 3);
                if (Array.IndexOf<string>(tqcodes, areaCode) > -1)
                {
                    num = num.Insert(3, "-");
                }
                else
                {
                    num = num.Insert(4, "-");
                }
            }
            return num;
        }

        private void StopRecord(int iChannelNum)
        {
            // Skips channels whose recording never started or whose state EndTalk already cleared.
            if (arrRecordFileHandle[iChannelNum] < 0 || string.IsNullOrEmpty(arrFilename[iChannelNum]))
            {
                return;
            }
            // The span is measured before the stop command so that it covers the whole call.
            TimeSpan span = DateTime.Now - arrRecordingTime[iChannelNum];
            BriSDKLib.QNV_RecordFile((short)iChannelNum, 9, arrRecordFileHandle[iChannelNum], 0, string.Empty);
            string num = string.Empty;
            string type = string.Empty;
            if (string.IsNullOrEmpty(arrInOutNum[iChannelNum]))
            {
                type = "out";
            }
            else if (arrInOutNum[iChannelNum] != null)
            {
                // Drops the three-character "来电：" or "拨出：" prefix. Incoming numbers were already
                // formatted in PopWindow, so only outgoing ones are formatted here.
                if (arrInOutNum[iChannelNum].Length > 3)
                {
                    num = arrInOutNum[iChannelNum].Substring(3);
                }
                type = arrInOutNum[iChannelNum].StartsWith("来电") ? "in" : "out";
            }
            if (type == "out" && num != string.Empty)
            {
                num = FormatOutNum(num);
            }
            FileInfo fileInfo = new FileInfo(arrFilename[iChannelNum]);
            string localFilename = arrFilename[iChannelNum];
            if (!string.IsNullOrEmpty(num))
            {
                // The number goes in just before the extension, so "09'05'07'0_out.wav" becomes
                // "09'05'07'0_out_0571-88886666.wav". The file is renamed on disk and the stored
                // path follows it.
                localFilename = fileInfo.FullName.Insert(fileInfo.FullName.LastIndexOf("."), "_" + num);
                File.Move(arrFilename[iChannelNum], localFilename);
                fileInfo = new FileInfo(localFilename);
                arrFilename[iChannelNum] = localFilename;
            }
            // TimeSpan.Minutes ignores whole hours, so a 1h02m03s call is logged as "02分03秒". The
            // server receives TotalSeconds, which keeps the full length.
            string duration = span.Minutes.ToString().PadLeft(2, '0') + "分" + span.Seconds.ToString().PadLeft(2, '0') + "秒";
            RecordingLog(Path.GetFileName(localFilename) + " \t " + duration + " \t " + type);
            ShowMsg("channel " + iChannelNum.ToString() + " 停止录音");
            ShowMsg("StopRecord 录音文件= " + localFilename);
            string remoteFilename = fileInfo.Directory.Name + "/" + fileInfo.Name;
            ShowMsg("StopRecord remoteFilename= " + remoteFilename);
            录音参数类 recParm = new 录音参数类();
            recParm.ChannelNum = iChannelNum;
            recParm.Num = num;
            recParm.Type = type;
            recParm.TotalSeconds = span.TotalSeconds;
            recParm.LocalFilename = localFilename;
            recParm.RemoteFilename = remoteFilename;
            // The server is told about the recording before the upload thread starts, so the
            // report can arrive before the file does.
            RecordToServer(recParm);
            try
            {
                System.Threading.Thread thUpload = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(UploadToServerByFTP));
                thUpload.IsBackground = true;
                thUpload.Start(recParm);
            }
            catch (Exception er)
            {
                Utils.LogException(er, "MainForm.StopRecord line 664");
            }
            //删除过期的录音目录
            if (config.RecordingSaveDays > 7)
            {
                DateTime today = DateTime.Today;
                string recordRoot = Path.GetDirectoryName(Application.ExecutablePath) + "\\录音\\";
                if (Directory.Exists(recordRoot))
                {
                    string[] directories = Directory.GetDirectories(recordRoot);
                    foreach (string directory in directories)
                    {
                        if ((today - Directory.GetCreationTime(directory)).Days > config.RecordingSaveDays)
                        {
                            Directory.Delete(directory, true);
                        }
                    }
                }
            }
        }

        private void RecordingLog(string msg)
        {
            try
            {
                // Appends to a "_通话记录.txt" file in today's recording folder. File.AppendAllText
                // does not create folders, so the line is lost if no recording has created today's
                // folder yet.
                string logFilename = Path.GetDirectoryName(Application.ExecutablePath) + "\\录音\\" + DateTime.Today.ToString("yyyyMMdd") + "\\_通话记录.txt";
                File.AppendAllText(logFilename, msg + "\r\n");
            }
            catch
            {
            }
        }

        //上传录音文件到服务器
        protected void UploadToServerByFTP(object parm)
        {
            录音参数类 recParm = parm as 录音参数类;
            Uri serverUri = new Uri(config.HttpServer);
            // The FTP host is taken from the HTTP server address, and only the host part is used;
            // the port is the fixed 821.
            string host = serverUri.DnsSafeHost;
            string ftpUser = "<FTP_USER>";
            string ftpPassword = "<FTP_PASSWORD>";
            FtpHelper ftp = new FtpHelper(host, 821, ftpUser, ftpPassword, 2, 30);
            try
            {
                if (ftp.Connect())
                {
                    FileInfo fileInfo = new FileInfo(recParm.LocalFilename);
                    // Creates the day folder, then disconnects and reconnects before opening the
                    // upload.
                    ftp.MakeDir(fileInfo.Directory.Name);
                    ftp.Disconnect();
                    ftp.Connect();
                    if (ftp.OpenUpload(recParm.LocalFilename, recParm.RemoteFilename, false))
                    {
                        // DoUpload is called repeatedly until it returns zero or a negative value,
                        // which ends the transfer loop.
                        while (ftp.DoUpload() > 0)
                        {
                        }
                        ftp.Disconnect();
                    }
                    else
                    {
                        Utils.Log(ftp.errormessage, "MainForm.UploadToServerByFTP line 735");
                        ftp.Disconnect();
                        return;
                    }
                }
                else
                {
                    Utils.Log("链接ftp失败：" + ftp.errormessage, "MainForm.UploadToServerByFTP line 741");
                    return;
                }
            }
            catch (Exception er)
            {
                Utils.LogException(er, "MainForm.UploadToServerByFTP line 746");
                ftp.Disconnect();
                ShowMsg("上传文件失败");
                return;
            }
            // Reached only when the connection succeeded, OpenUpload succeeded and no exception
            // was thrown.
            ShowMsg("上传文件成功 " + recParm.RemoteFilename);
        }

        #endregion

        private void MainForm_Load(object sender, EventArgs e)
        {
            Program.FaceWriteInfo("客服通 正在启动,请稍侯...");
            try
            {
                config = ClientConfig.GetConfig();
                if (config == null)
                {
                    Utils.Log("config is null", "MainForm.MainForm_Load config is null");
                    // A missing configuration is replaced by an empty one with no server, which
                    // sends startup down the AutoFindServer path.
                    config = new ClientConfig();
                    config.HttpServer = string.Empty;
                }
                if (config.IsDebug)
                {
                    Utils.Log("以调试模式启动", "MainForm.MainForm_Load 以调试模式启动");
                }

                // The designer makes the container 577 pixels tall with a 1-pixel splitter. A
                // distance of 555 leaves a 21-pixel status strip, and FixedPanel.Panel2 keeps that
                // height when the form is resized.
                splitContainer1.SplitterDistance = 555;

                //查登录服务器地址 存储格式 http://ip:端口
                bool hasFound = false;
                string httpLoginPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\server.txt";
                if (File.Exists(httpLoginPath))
                {
                    // The file's text is used without trimming and is deleted after being saved to
                    // the settings, so it is read only once.
                    string httpserver = File.ReadAllText(httpLoginPath);
                    ClientConfig.SetAppSettingsValue("HttpServer", httpserver);
                    File.Delete(httpLoginPath);
                    hasFound = true;
                    config.HttpServer = httpserver;
                }
                else if (System.Configuration.ConfigurationManager.AppSettings != null)
                {
                    // Moves an address from the old appSettings key into ClientConfig. The old
                    // .config file is then kept as a ".old" copy and removed.
                    string cHttpServer = System.Configuration.ConfigurationManager.AppSettings["httpserver"];
                    if (!string.IsNullOrEmpty(cHttpServer))
                    {
                        ClientConfig.SetAppSettingsValue("HttpServer", cHttpServer);
                        string oldfilename = Application.ExecutablePath + ".config";
                        if (File.Exists(oldfilename))
                        {
                            File.Copy(oldfilename, oldfilename + ".old");
                            File.Delete(oldfilename);
                        }
                        hasFound = true;
                        config.HttpServer = cHttpServer;
                    }
                }
                //CRM服务器地址不存在
                if (string.IsNullOrEmpty(config.HttpServer))
                {
                    AutoFindServer();
                }
                else
                {
                    if (!Utils.IsURL(config.HttpServer))
                    {
                        config.HttpServer = "http://" + config.HttpServer.Replace("http://", string.Empty);
                    }
                    // Persists the normalized value only when it came from server.txt or the old
                    // config file.
                    if (hasFound)
                    {
                        ClientConfig.SetAppSettingsValue("HttpServer", config.HttpServer);
                    }
                    KefutongStart();
                }
            }
            catch (Exception er)
            {
                Utils.LogException(er, "MainForm.MainForm_Load err 3");
            }
        }

        #region "查找服务器端地址"

        public void AutoFindServer()
        {
            // Closes the splash, then navigates to the login page. Whatever the previous address
            // was, the next assignment replaces config.HttpServer with a fixed literal before
            // navigating.
            Program.FaceClose();

            string currentdirectory = Utils.GetCurrentDirectory();
            string FindServerCommand = currentdirectory + "\\FindServer.exe";
            string cHttpServer = (config == null) ? string.Empty : (config.HttpServer ?? string.Empty);
            if (string.IsNullOrEmpty(cHttpServer))
            {
                cHttpServer = "http://kftserver.example:82";
            }
            config.HttpServer = cHttpServer = "http://trial.example";
            GoYYUrl("/login.aspx");
        }
        
        private void 手工输入服务器地址ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string currentdirectory = Utils.GetCurrentDirectory();
            string FindServerCommand = currentdirectory + "\\FindServer.exe";
            string cHttpServer = (config == null) ? string.Empty : (config.HttpServer ?? string.Empty);
            if (string.IsNullOrEmpty(cHttpServer))
            {
                cHttpServer = "http://kftserver.example:82";
            }
            // Starts FindServer.exe with "InputServerUrl" and the current address in quotes.
            // Quotes are stripped from the value so it stays one argument, and this method does
            // not read the program's result.
            System.Diagnostics.Process.Start(FindServerCommand, " InputServerUrl \"" + cHttpServer.Replace("\"", string.Empty) + "\"");
        }

        
        #endregion

        private void KefutongStart()
        {
            if (config.IsDebug)
            {
                Utils.Log("KefutongStart()", "KefutongStart()");
            }
            // The order matters. The loading panel is shown before the navigation starts, the
            // splash is closed once the form is maximized, and the device is opened last.
            LoadingShow();
            GoYYUrl("/login.aspx");
            WindowState = FormWindowState.Maximized;
            Program.FaceClose();
            Activate();
            Focus();
            KehuBaoStart();

            // The phone settings dialog is forced, modally, only when a device is present and no
            // local area code has been configured.
            if (bOpen && string.IsNullOrEmpty(config.DiallingCode))
            {
                ShowSetting();
            }
        }

        private void KehuBaoStart()
        {
            // The status label is shown only when the device opened.
            if (!KehuBaoInit())
            {
                HideKehubao();
                return;
            }
            ShowKehubao();
        }

        private void webBrowser_ScriptError(object sender, csExWB.ScriptErrorEventArgs e)
        {

            // Lets page scripts keep running after an error; details are logged only in debug
            // mode.
            e.continueScripts = true;
            if (config.IsDebug)
            {
                Utils.Log("e.url=" + e.url + "\r\ne.errorMessage=" + e.errorMessage + "\r\ne.errorCode=" + e.errorCode + "\r\ne.lineNumber=" + e.lineNumber + "\r\ne.characterNumber=" + e.characterNumber, "webBrowser_ScriptError");
            }
        }

        private void webBrowser_WBSecurityProblem(object sender, csExWB.SecurityProblemEventArgs e)
        {
            Utils.Log("e.problem=" + e.problem, "webBrowser_WBSecurityProblem");
            // For exactly these five problem codes the event is marked handled with return value
            // 1. Every other problem is left to the browser's default handling.
            if ((int)e.problem == 0X2F88 //12168
                            || (int)e.problem == 0X2F07  //12039
                            || (int)e.problem == 0X2F14  //12052
                            || (int)e.problem == 0X2F08  //12040
                            || (int)e.problem == 0X2F09  //12041
                   )
            {
                e.handled = true;
                e.retvalue = 1; //allow code
            }
        }

        private void webBrowser_WBContextMenu(object sender, csExWB.ContextMenuEventArgs e)
        {
        }

        //检测是否是合法的网址
        private bool IsHtmlPage(string url)
        {
            // Only URLs whose path ends in .aspx, .ashx, .html or .htm, in any case, get client
            // headers. The query string is not part of AbsolutePath, so "/do.ashx?action=x"
            // qualifies.
            if (string.IsNullOrEmpty(url)) { return false; }
            if (!Utils.IsURL(url))
            {
                return false;
            }
            Uri uri = new Uri(url);
            string path = uri.AbsolutePath.ToLower();
            if (path.EndsWith(".aspx") || path.EndsWith(".ashx") || path.EndsWith(".html") || path.EndsWith(".htm")) { return true; }
            return false;
        }

        private void webBrowser_BeforeNavigate2(object sender, csExWB.BeforeNavigate2EventArgs e)
        {
            if (config.IsDebug)
            {
                Utils.Log("URL=" + e.url + " targetFrameName=" + e.targetframename + " Headers=" + e.headers, "webBrowser_BeforeNavigate2");
            }
            // Set for every navigation, frames included; DocumentComplete replaces it with "完成".
            lblState.Text = "载入中，请稍候...";

            if (IsFirstRun)
            {
                // Updates the splash text only until the first page completes or fails.
                Program.FaceWriteInfo("客服通 正在载入登录界面...");
            }

            //为无目标名的子框架导航查找框架名
            if (!e.istoplevel)
            {
                // AddKFTHeader cancels and re-issues navigations. A sub-frame navigation with no
                // target name would otherwise lose its frame, so the frames of the active document
                // are searched for a name. Relative src values are resolved against the navigation
                // URL, and the first frame that matches wins.
                string targetFrameName = e.targetframename;
                if (string.IsNullOrEmpty(targetFrameName))
                {
                    mshtml.HTMLDocument doc = (mshtml.HTMLDocument)webBrowser.GetActiveDocument();
                    Uri uri = new Uri(e.url, UriKind.Absolute);
                    for (int i = 0; i < doc.parentWindow.frames.length; i++)
                    {
                        object index = i;
                        var hwInfo = doc.parentWindow.frames.item(ref index) as mshtml.HTMLWindow2Class;
                        if (hwInfo.frameElement != null)
                        {
                            if (!string.IsNullOrEmpty(hwInfo.frameElement.name))
                            {
                                Uri frameuri;
                                if (hwInfo.frameElement.src.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                                {
                                    frameuri = new Uri(hwInfo.frameElement.src, UriKind.Absolute);
                                }
                                else
                                {
                                    frameuri = new Uri(uri, hwInfo.frameElement.src);
                                }

                                // When focus is in an iframe, the frame whose src equals the
                                // focused iframe's src is chosen. Failing that, the frame whose
                                // src equals the navigation URL is chosen. Without a focused
                                // iframe, only the match against the navigation URL is used.
                                if (doc.activeElement.tagName.ToUpper() == "IFRAME")
                                {
                                    mshtml.HTMLIFrameClass child = doc.activeElement as mshtml.HTMLIFrameClass;
                                    Uri activeframe;
                                    if (child.src.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                                    {
                                        activeframe = new Uri(child.src, UriKind.Absolute);
                                    }
                                    else
                                    {
                                        activeframe = new Uri(uri, child.src);
                                    }

                                    if (activeframe.ToString().Equals(frameuri.ToString(), StringComparison.OrdinalIgnoreCase))
                                    {
                                        hwInfo.name = targetFrameName = hwInfo.frameElement.name;
                                        break;
                                    }
                                    else if (uri.ToString().Equals(frameuri.ToString(), StringComparison.OrdinalIgnoreCase))
                                    {
                                        hwInfo.name = targetFrameName = hwInfo.frameElement.name;
                                        break;
                                    }
                                }
                                else if (!string.IsNullOrEmpty(hwInfo.frameElement.src))
                                {
                                    if (!string.IsNullOrEmpty(e.url) && uri.ToString().Equals(frameuri.ToString(), StringComparison.OrdinalIgnoreCase))
                                    {
                                        hwInfo.name = targetFrameName = hwInfo.frameElement.name;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // Writes back the name found. It stays empty when no frame matched.
                e.targetframename = targetFrameName;
            }
            // Runs for every navigation, top-level or not, so frame navigations get the client
            // headers too.
            AddKFTHeader(ref e);
        }

        private void AddKFTHeader(ref csExWB.BeforeNavigate2EventArgs e)
        {
            if (!IsHtmlPage(e.url)) { return; }
            // The re-issued navigation fires BeforeNavigate2 again. This check on the headers, or
            // the one on the post data below, makes that second pass return.
            if (e.headers.Contains("KFT-Client-Code")) { return; }

            if (config.IsDebug)
            {
                Utils.Log("url=" + e.url + "\r\ntargetframename=" + e.targetframename + "\r\nheaders=" + e.headers + "\r\nistoplevel=" + e.istoplevel, "AddKFTHeader-1");
            }

            //加上系统设置的编号
            string kftHeaders = "KFT-Client-Code: " + GetHardCode.HardCode + "\r\n";
            kftHeaders += "KFT-Client-PCName: " + System.Environment.MachineName + "\r\n";

            object PostData = null;
            if (e.postdata != null)
            {
                //postdata is type byte[] in cEXWB.dll
                byte[] postdata = (byte[])e.postdata;
                // Decodes every byte of the post data except the last. For POST requests the
                // client code and machine name are added as form fields instead of headers, and
                // they are not URL-encoded.
                string postDataString = System.Text.Encoding.UTF8.GetString(postdata, 0, postdata.Length - 1);
                if (postDataString.Contains("KFT-Client-Code")) { return; }
                postDataString += "&KFT-Client-Code=" + GetHardCode.HardCode;
                postDataString += "&KFT-Client-PCName=" + System.Environment.MachineName;
                PostData = System.Text.Encoding.UTF8.GetBytes(postDataString);
            }
            else
            {
                e.headers += kftHeaders;
            }

            object Flags = null;
            object frameName = e.targetframename;
            object postdataheaders = e.headers;

            // Cancels the original navigation and repeats it with the same URL and target, the
            // extended headers and the new post data.
            e.Cancel = true;
            webBrowser.WebbrowserObject.Navigate(e.url, ref Flags, ref frameName, ref PostData, ref postdataheaders);
        }

        private void webBrowser_ProgressChange(object sender, csExWB.ProgressChangeEventArgs e)
        {
            progressBarLoading.Visible = true;//显示滚动条
            // Step is set to the reported progress and then added to the current value, so
            // progress of 30 and then 60 against a maximum of 100 shows 30 and then 90.
            // PerformStep stops at Maximum.
            if (e.progress > 0 && e.progressmax > 0)
            {
                progressBarLoading.Maximum = Convert.ToInt32(e.progressmax);
                progressBarLoading.Step = Convert.ToInt32(e.progress);
                progressBarLoading.PerformStep();
            }
            else
            {
                // The bar is reset and hidden only when an event without progress arrives while
                // the document is complete.
                if (webBrowser.ReadyState == IfacesEnumsStructsClasses.tagREADYSTATE.READYSTATE_COMPLETE)
                {
                    progressBarLoading.Value = 0;
                    progressBarLoading.Visible = false;//隐藏滚动条
                }
            }
        }

        /// <summary>
        /// Set by TryDownloadFile when the user saves a file, and read by
        /// webBrowser_FileDownloadExEnd to decide whether to show the prompt.
        /// </summary>
        private string SavedFilename = string.Empty;

        //试着下载文件,然后再用用户自己的下载工具字到指定的 位置
        private bool TryDownloadFile(string URL)
        {
            // Returns true only for "/do.ashx?action=download" URLs whose file was downloaded and
            // moved to the user's chosen path. Any other result lets the browser's own download
            // continue. SavedFilename is cleared first, so an earlier save cannot trigger the
            // prompt again.
            if (!Utils.IsURL(URL)) { return false; }
            bool result = false;
            SavedFilename = string.Empty;
            try
            {
                Uri uri = new Uri(URL);
                if (uri != null && !string.IsNullOrEmpty(uri.Query))
                {
                    NameValueCollection query;
                    try
                    {
                        query = Utils.GetQueryString(uri.Query, System.Text.Encoding.UTF8, false);
                    }
                    catch (Exception er)
                    {
                        Utils.LogException(er, "MainForm.webBrowser_Navigated GetQueryParms");
                        return false;
                    }
                    // The query must parse, hold at least one key and literally contain "action=",
                    // which guards the query["action"] access below.
                    if (query == null || query.Count == 0 || !query.HasKeys() || !uri.Query.ToLower().Contains("action="))
                    {
                        return false;
                    }

                    if (uri.AbsolutePath.ToLower() == "/do.ashx" && query["action"].ToLower() == "download")
                    {
                        string filename_document = Utils.GetCurrentDirectory();
                        string filename = query["filename"];
                        if (!string.IsNullOrEmpty(filename))
                        {
                            filename = Utils.UrlDecode(filename);
                            // Keeps only the text after the last slash or backslash, so
                            // "a/b\report.csv" becomes "report.csv" in the current directory. With
                            // no filename, a timestamp name of the form "yyyyMMddHHmmssffff.csv"
                            // is used.
                            filename = filename.Substring(filename.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
                        }
                        else
                        {
                            filename = DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".csv";
                        }
                        filename_document = filename_document + "\\" + filename;
                        // Removes a leftover file with the same name before the download dialog
                        // writes it.
                        Utils.DeleteFile(filename_document);
                        DownloadFileInfo info = new DownloadFileInfo(uri, filename_document);
                        frmDownload dlg = new frmDownload(info, "下载文件");
                        dlg.TopMost = true;
                        dlg.Text = "正在下载文件，请稍后……";
                        DialogResult dr = dlg.ShowDialog();
                        if (dr == DialogResult.OK)
                        {
                            //下载好了
                            if (File.Exists(filename_document))
                            {
                                if (new FileInfo(filename_document).Length > 0)
                                {
                                    try
                                    {
                                        string ext = System.IO.Path.GetExtension(filename_document);

                                        //下载文件
                                        SaveFileDialog sfd = new SaveFileDialog();
                                        sfd.FileName = filename;
                                        // The extension includes its dot, so for ".xls" the filter
                                        // is ".xls文件(*.xls)|*.xls|所有文件(*.*)|*.*".
                                        sfd.Filter = ext + "文件(*"
                                            + ext + ")|*"
                                            + ext + "|所有文件(*.*)|*.*";
                                        sfd.RestoreDirectory = true;
                                        if (sfd.ShowDialog() == DialogResult.OK)
                                        {
                                            SavedFilename = sfd.FileName;
                                            // If the save dialog is cancelled, result stays false
                                            // and the downloaded file remains in the current
                                            // directory.
                                            result = Utils.MoveFile(filename_document, SavedFilename);
                                        }
                                    }
                                    catch (Exception er)
                                    {
                                        Utils.LogException(er, "webBrowser_DocumentComplete.下载后保存(SaveFileDialog)");
                                        Utils.Log("strSrcFilename=" + filename_document + " & descFilename=" + SavedFilename, "webBrowser_DocumentComplete.下载后保存(SaveFileDialog)");
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("文件为0字节，未下载任何数据");
                                }
                            }
                            else
                            {
                                MessageBox.Show("下载出错，请联系软件客服");
                            }
                        }
                        else
                        {
                            string strmsg = "下载失败，请重新尝试...";
                            Program.FaceWriteInfo(strmsg);
                            Utils.Log(strmsg, "下载出错");
                        }
                    }
                }
            }
            catch (Exception er)
            {
                Utils.LogException(er, "MianForm.webBrowser_Navigated");
            }
            return result;
        }

        private void webBrowser_FileDownloadExStart(object sender, csExWB.FileDownloadExEventArgs e)
        {
            if (config.IsDebug)
            {
                Utils.Log("url=" + e.m_URL + "\r\nRedirectedUrl=" + e.m_RedirectedUrl, "webBrowser_FileDownloadExStart");
            }
            string redirectedUrl = e.m_RedirectedUrl;
            if (Utils.IsURL(redirectedUrl))
            {
                // Only the redirected URL is tested. Cancelling here stops the browser's own
                // download once TryDownloadFile has saved the file itself.
                if (TryDownloadFile(redirectedUrl))
                {
                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = false;
                }
            }
            else
            {
                e.Cancel = false;
            }
        }

        private void webBrowser_FileDownloadExEnd(object sender, csExWB.FileDownloadExEndEventArgs e)
        {
            // The prompt appears only when the last intercepted download was saved and the saved
            // file still exists.
            if (!string.IsNullOrEmpty(SavedFilename) && File.Exists(SavedFilename))
            {
                try
                {
                    frmPrompt dlg = new frmPrompt(SavedFilename);
                    dlg.StartPosition = FormStartPosition.CenterParent;
                    dlg.ShowDialog();
                }
                catch (Exception er)
                {
                    Utils.LogException(er, "webBrowser_FileDownloadExEnd");
                }
            }
        }

        private void webBrowser_FileDownloadExProgress(object sender, csExWB.FileDownloadExProgressEventArgs e)
        {

        }

        private void webBrowser_FileDownloadExError(object sender, csExWB.FileDownloadExErrorEventArgs e)
        {
            if (config.IsDebug)
            {
                Utils.Log("url=" + e.m_URL + "\r\nErrorMsg=" + e.m_ErrorMsg, "webBrowser_FileDownloadExError");
            }
        }

        private void webBrowser_DocumentComplete(object sender, csExWB.DocumentCompleteEventArgs e)
        {
            if (config.IsDebug)
            {
                Utils.Log(e.url, "webBrowser_DocumentComplete");
            }
            // Blank pages and partial completions, such as single frames before the whole page is
            // complete, are ignored.
            if ("about:blank" == e.url)
            {
                return;
            }
            if (webBrowser.ReadyState != IfacesEnumsStructsClasses.tagREADYSTATE.READYSTATE_COMPLETE)
            {
                return;
            }
            // Any successful page hides the startup error panel.
            HideErrorPanel();
            IfacesEnumsStructsClasses.IHTMLDocument2 doc = (IfacesEnumsStructsClasses.IHTMLDocument2)webBrowser.WebbrowserObject.Document;
            lblState.Text = "完成";

            if (IsFirstRun)
            {
                IsFirstRun = false;
                LoadingHide();
                string title = doc.title;
                // The first page is recognized as the login page only by an exact title match.
                // Only then is HttpServerFound set, which decides whether Exit logs out first.
                if (title == "医院用户登录")
                {
                    //开启了系统菜单
                    HttpServerFound = true;

                    Uri uri = new Uri(e.url);
                    // The server part of the URL that actually loaded, as Utils.UriFullServer
                    // returns it, replaces the configured address in memory only. It is not
                    // written back to the settings here.
                    string uriServer = Utils.UriFullServer(uri);
                    //与配置文件中不匹配
                    if (!uriServer.Equals(config.HttpServer, StringComparison.CurrentCultureIgnoreCase))
                    {
                        config.HttpServer = uriServer;
                    }
                    //向客户点发送服务端地址通知
                    System.Threading.Thread thPost = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(Utils.SendHost));
                    thPost.IsBackground = true;
                    thPost.Start(uriServer);

                    //启动获取硬件加密Code的进程
                    GetHardCode.StartGetHardCode();
                }
            }
        }

        private void webBrowser_NavigateError(object sender, csExWB.NavigateErrorEventArgs e)
        {
            if (config.IsDebug)
            {
                Utils.Log("URL=" + e.url + "&e.statusCode=" + e.statuscode + "&e.Cancel=" + e.Cancel + "&IsFirstRun=" + IsFirstRun, "webBrowser_NavigateError");
            }
            //首次运行时的链接访问错误
            if (IsFirstRun)
            {
                // Only the first navigation error of a run is handled; later errors fall through
                // to the browser's default behavior.
                IsFirstRun = false;

                LoadingHide();
                //查用户端地址正确  
                if ((int)e.statuscode == 200 || e.statuscode == IfacesEnumsStructsClasses.WinInetErrors.HTTP_STATUS_CONTINUE || (int)e.statuscode == 302 || (int)e.statuscode == 202 || (int)e.statuscode == 403)
                {
                    return;
                }
                else
                {
                    //错误是由服务器软件产生的
                    bool serverErr = false;
                    // 500 and 503 highlight the "server fault" row. Every other code highlights
                    // the "server off" and "address changed" rows.
                    if ((int)e.statuscode == 503 || (int)e.statuscode == 500)
                    {
                        serverErr = true;
                    }
                    ShowErrorPanel();
                    SetErrorControls("请求登录出错", "URL : " + e.url + Environment.NewLine + "Status Code : " + e.statuscode, serverErr);
                    //cancel default other error;
                    e.Cancel = true;
                    AutoFindServer();
                }
            }
        }

        private void 重新检测客户宝ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            KehuBaoStart();
        }

        private delegate void delShowKehubao();
        private void ShowKehubao()
        {
            // Invoke runs the method again on the UI thread and waits for it, so device and
            // background callers can use it.
            if (this.InvokeRequired)
            {
                delShowKehubao dlg = new delShowKehubao(ShowKehubao);
                this.Invoke(dlg);
            }
            else
            {
                lblKehubaoMsg.Visible = true;
            }
        }

        private delegate void delHideKehubao();
        private void HideKehubao()
        {
            if (this.InvokeRequired)
            {
                delHideKehubao dlg = new delHideKehubao(HideKehubao);
                this.Invoke(dlg);
            }
            else
            {
                lblKehubaoMsg.Visible = false;
            }
        }

        private void GoYYUrl(string url)
        {
            if (config != null)
            {
                if (!string.IsNullOrEmpty(config.HttpServer))
                {
                    Uri uri = new Uri(new Uri(config.HttpServer), url);
                    webBrowser.Navigate(uri.ToString());
                }
            }
        }

        private void Exit(object sender, EventArgs e)
        {
            Hide();
            LoadingHide();
            // With a login page seen, the DocumentComplete handler is swapped so that the logout
            // page's completion calls Application.Exit. The form is then disposed and closed right
            // after the logout navigation starts. Without a login page the application exits
            // directly.
            if (HttpServerFound)
            {
                webBrowser.DocumentComplete -= webBrowser_DocumentComplete;
                webBrowser.DocumentComplete += webBrowser_DocumentComplete_Exit;
                GoYYUrl("/logout.aspx");
                Dispose();
                Close();
            }
            else
            {
                Application.Exit();
            }
        }

        private void webBrowser_DocumentComplete_Exit(object sender, csExWB.DocumentCompleteEventArgs e)
        {
            Application.Exit();
        }
        #region 客户模块菜单事件

        private void 注销用户ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoYYUrl("/logout.aspx");
        }

        /// <summary>
        /// Each menu handler here only navigates the embedded browser to a fixed server page
        /// through GoYYUrl.
        /// </summary>
        private void 客户管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoYYUrl("/kehu.aspx");
        }

        private void 客户跟进ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoYYUrl("/kehugenjin.aspx");
        }

        private void 消费记录管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoYYUrl("/xiaofei.aspx");
        }

        private void 客户照片管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoYYUrl("/kehuzhaopian.aspx");
        }

        private void 客户分组管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoYYUrl("/kehugroup.aspx");
        }

        #endregion

        private void 短信管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoYYUrl("/sms.aspx");
        }

        private void 发送新短信ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The query string survives the Uri combination, so the page opens with "a=send".
            GoYYUrl("/sms.aspx?a=send");
        }
        #region 系统模块菜单事件
        private void 系统设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoYYUrl("/setting.aspx");
        }

        private void 项目管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoYYUrl("/xiangmu.aspx");
        }

        private void 系统用户管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoYYUrl("/useradmin.aspx");
        }

        private void 用户角色管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoYYUrl("/roleadmin.aspx");
        }

        private void 科室管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoYYUrl("/keshi.aspx");
        }

        private void 医生管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoYYUrl("/yisheng.aspx");
        }

        #endregion

        //取网页中选中的电话号码
        private string GetDialNum()
        {
            // BigNumToSmall runs on the selected text first, then everything but digits and
            // hyphens is dropped. "Tel: 0571-8888 6666" becomes "0571-88886666". An empty string
            // comes back when there is no document, no selection or no digit.
            IfacesEnumsStructsClasses.IHTMLDocument2 doc = webBrowser.WebbrowserObject.Document as IfacesEnumsStructsClasses.IHTMLDocument2;
            string num = Regex.Replace(Utils.BigNumToSmall(doc?.selection?.createRange()?.text ?? string.Empty), @"[^0-9\-]+", string.Empty);
            return Regex.IsMatch(num, "[0-9]") ? num : string.Empty;
        }

        private void 本市电话拨号ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string num = GetDialNum();
            if (!string.IsNullOrEmpty(num))
            {
                // Local dialling always uses channel 0.
                DialUp(0, num);
            }
            else
            {
                MessageBox.Show("请选择正确的电话号码");
            }
        }

        private void 外地电话拨号ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string num = GetDialNum();
            if (!string.IsNullOrEmpty(num))
            {
                if (!num.StartsWith("0"))
                {
                    // A missing leading 0 is added, so DialUp then strips the local area code or
                    // adds the long-distance prefix. "2188886666" becomes "02188886666".
                    num = "0" + num;
                }
                DialUp(0, num);
            }
            else
            {
                MessageBox.Show("请选择正确的电话号码");
            }
        }

        private void ShowErrorPanel()
        {
            // The background is shown and the error box centered before the box becomes visible,
            // so it does not appear at its old position.
            panelBG.Show();
            PanelInErrorMoveCenter();
            panelInError.Show();
        }

        private void HideErrorPanel()
        {
            panelInError.Hide();
            panelBG.Hide();
        }

        private void SetErrorControls(string errTitle, string errText, bool IsServerError)
        {
            // The title is appended to the existing label text, so repeated errors add one
            // bracketed title each. The colors are only ever set to red and never reset.
            lblErrorDetail.Text += "（" + errTitle + "）";
            txtErrorMsg.Text = errText;
            if (IsServerError)
            {
                linkFangfa3.ForeColor = lblErr3.ForeColor = linkFangfa3.LinkColor = Color.Red;
            }
            else
            {
                lblFangfa1.ForeColor = lblErr1.ForeColor = Color.Red;
                lblFangfa2.ForeColor = lblErr2.ForeColor = Color.Red;
            }
        }

        private void 重新查找服务器ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AutoFindServer();
        }

        private void 录音管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The recording manager opens non-modally and only while the device is open.
            if (bOpen)
            {
                frmKehubao dlg = new frmKehubao();
                dlg.Show();
            }
            else
            {
                MessageBox.Show("未检测到客户宝");
            }
        }

        private void ShowSetting()
        {
            new frmSetting(config).ShowDialog();
        }

        private void 电话设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSetting();
        }

        private void copy_Click(object sender, EventArgs e)
        {
            ((IfacesEnumsStructsClasses.IHTMLDocument2)webBrowser.WebbrowserObject.Document).execCommand("Copy", false, null);
        }

        private void cut_Click(object sender, EventArgs e)
        {
            ((IfacesEnumsStructsClasses.IHTMLDocument2)webBrowser.WebbrowserObject.Document).execCommand("Cut", false, null);
        }

        private void delete_Click(object sender, EventArgs e)
        {
            ((IfacesEnumsStructsClasses.IHTMLDocument2)webBrowser.WebbrowserObject.Document).execCommand("Delete", false, null);
        }

        private void paste_Click(object sender, EventArgs e)
        {
            ((IfacesEnumsStructsClasses.IHTMLDocument2)webBrowser.WebbrowserObject.Document).execCommand("Paste", false, null);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void MainForm_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            // Handles both Resize and Move. Recentering is skipped while the form is minimized.
            if (WindowState != FormWindowState.Minimized)
            {
                LoadingMoveCenter();
                PanelInErrorMoveCenter();
            }
        }

        private void MainForm_Deactivate(object sender, EventArgs e)
        {
        }

        private void 开启客户宝ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            KehuBaoInit();
        }

        private void 关闭客户宝ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            KehuBaoStop();
        }

        #region 动画
        /// <summary>
        /// LoadingHide aborts or disposes these when they are set.
        /// </summary>
        private System.Threading.Thread threadLoading;
        private System.Drawing.Graphics graphicsLoading;
        private System.Drawing.Bitmap animatedGif = null;
        #endregion 

        private void LoadingShow()
        {
            // The loading panel sits in front of panelBG in Panel1, and panelBG covers the
            // browser, so the loading box appears on the white background alone.
            HideErrorPanel();
            panelBG.Show();
            panelLoading.Show();
            Program.FaceClose();
            LoadingMoveCenter();
        }

        private void PanelInErrorMoveCenter()
        {
            // Centers only horizontally and keeps the designer's vertical position. With panelBG
            // 1083 wide and the box 703 wide, x = 541 - 351 = 190.
            panelInError.Location = new Point(panelBG.Width / 2 - panelInError.Width / 2, panelInError.Location.Y);
        }

        private void LoadingMoveCenter()
        {
            // Centers using the form's outer Width and Height, not Panel1's client area, so the
            // box sits slightly off the true center of Panel1.
            panelLoading.Location = new Point(this.Width / 2 - panelLoading.Width / 2,
               this.Height / 2 - panelLoading.Height / 2);
        }

        private void ShowGif()
        {
        }

        private void LoadingHide()
        {
            // Hiding both panels uncovers the browser underneath.
            panelBG.Hide();
            panelLoading.Hide();
            if (threadLoading != null)
            {
                try
                {
                    threadLoading.Abort();
                }
                catch { }
            }
            if (animatedGif != null)
            {
                try
                {
                    animatedGif.Dispose();
                }
                catch { }
            }
            if (graphicsLoading != null)
            {
                try
                {
                    graphicsLoading.Dispose();
                }
                catch { }
            }
        }

        private void panelLoading_DoubleClick(object sender, EventArgs e)
        {
            // Hides the loading box but shows panelBG again, so the browser stays covered by the
            // plain background.
            LoadingHide();
            panelBG.Show();
        }

        private void lblFangfa2_Click(object sender, EventArgs e)
        {
            AutoFindServer();
        }

        private void linkFangfa3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link's target is set when it is clicked and opened with the system's default
            // handler through Process.Start.
            e.Link.LinkData = "http://www.lanremex.com/contact_us.html";
            System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Retries by navigating again to the browser's current location.
            webBrowser.Navigate(webBrowser.LocationUrl);
        }

        private void ChangeKehubaoMsg(string msg)
        {
            if (this.InvokeRequired)
            {
                delegateChangeKehubaoMsg dlgChangeKehubaoMsg = new delegateChangeKehubaoMsg(ChangeKehubaoMsg);
                this.Invoke(dlgChangeKehubaoMsg, msg);
            }
            else
            {
                // Every status message gets the "客户宝状态：" prefix; callers pass only the state word.
                lblKehubaoMsg.Text = "客户宝状态：" + msg;
            }
        }
        private delegate void delegateChangeKehubaoMsg(string msg);

        private void ShowMsg(string msg)
        {
            try
            {
                // Status messages are written to the log only in debug mode and never to the
                // screen. Before config is loaded the null access is caught, and the message is
                // dropped.
                if (config.IsDebug)
                {
                    Utils.Log(msg, "MainForm.ShowMsg");
                }
            }
            catch { }
        }
    }
}
