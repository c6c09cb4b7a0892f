/*
 * Static helpers for a Windows desktop client: detecting the OS version and bitness, parsing and
 * decoding query strings, swapping in files after an update download, appending to a log file in
 * the working directory, reading typed values from DataRows, HTTP GET and POST, AES and DES
 * encryption, simple format checks and mail. Many failures are caught and turned into null, empty,
 * false or a default value, and where a method logs, LogException builds the text and hands it to
 * Log. SendHost, GetHosts and ClearHosts each sign a request with USER_MD5, encrypt the customer
 * name with DESEncrypt_SyncClient and send it with GetPage, and GetHosts reverses the encryption
 * on the reply. IsRunningOn64Bit tries a WMI query, then starts the WMI service and retries, and
 * then falls back to the native GetNativeSystemInfo call.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using System.Text;
using System.IO;
using System.Management;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Data;
using PDSACryptographyCS;
using System.Threading;

namespace 客户端类库.dormeren.lanremex.com
{  
    /// <summary>
    /// 共用类
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// Values returned by GetWindowsVersion. Any NT release newer than 6.0 is reported as Win7,
        /// so Win7 means "Windows 7 or later" here.
        /// </summary>
        public enum WindowsVersion
        {
            Unknown,
            Win95,
            Win98,
            WinME,
            NT351,
            NT40,
            Win2K,
            winXP,
            Win2003,
            Vista,
            Win7
        }

        /// <summary>
        /// Only OS32Bits and OS64Bits are returned by GetWindowsBits. Unknown and OS16Bits are
        /// declared for callers but never produced in this class.
        /// </summary>
        public enum WindowsBits
        {
            Unknown = 0,    // 未知
            OS16Bits = 1,   // 16位
            OS32Bits = 2,   // 32位
            OS64Bits = 3    // 64位
        }

        /// <summary>
        /// Processor architecture codes as reported in SYSTEM_INFO.wProcessorArchitecture.
        /// IsPlatformX64 compares against the IA64 and AMD64 values.
        /// </summary>
        private const short PROCESSOR_ARCHITECTURE_INTEL = 0;
        private const short PROCESSOR_ARCHITECTURE_IA64 = 6;
        private const short PROCESSOR_ARCHITECTURE_AMD64 = 9;
        private const int PROCESSOR_ARCHITECTURE_UNKNOWN = 0xFFFF;

        /// <summary>
        /// The field order and types follow the Win32 SYSTEM_INFO structure, because
        /// GetNativeSystemInfo fills it in place through the out parameter. Reordering or resizing
        /// a field would shift every field after it.
        /// </summary>
        public struct SYSTEM_INFO
        {
            internal short wProcessorArchitecture;
            internal short wReserved;
            internal int dwPageSize;
            internal IntPtr lpMinimumApplicationAddress;
            internal IntPtr lpMaximumApplicationAddress;
            internal IntPtr dwActiveProcessorMask;
            internal int dwNumberOfProcessors;
            internal int dwProcessorType;
            internal int dwAllocationGranularity;
            internal short wProcessorLevel;
            internal short wProcessorRevision;
        }
        /// <summary>
        /// GetNativeSystemInfo reports the machine's real architecture even when this process runs
        /// as 32-bit on 64-bit Windows, so the result does not depend on how the client was built.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern void GetNativeSystemInfo(out SYSTEM_INFO lpSystemInfo);   
        /// <summary>
        /// Answers from the native API only. IsRunningOn64Bit uses this as its last fallback, and
        /// GetWindowsBits uses it directly.
        /// </summary>
        private static bool IsPlatformX64()   
        {   
            SYSTEM_INFO i = new SYSTEM_INFO();   
            bool isx64 = false;   
            GetNativeSystemInfo(out i);   
            // Both 64-bit architectures, Itanium and x64, count as 64-bit. Any other code,
            // including Intel x86 and the unknown value, gives false.
            switch (i.wProcessorArchitecture)   
            {   
                  
                case PROCESSOR_ARCHITECTURE_IA64:   
                    isx64 = true;   
                    break;   
                case PROCESSOR_ARCHITECTURE_AMD64:   
                    isx64 = true;   
                    break;   
                default:   
                    isx64 = false;   
                    break;
            }   
            return isx64;   
        }  

        /// <summary>
        /// 获取 windows 版本
        /// </summary>
        /// <returns></returns>
        public static WindowsVersion GetWindowsVersion()
        {
            // Stays Unknown if the platform is neither Win32Windows nor Win32NT, or if it is
            // Win32Windows with a minor version other than 0, 10 or 90.
            WindowsVersion windowsVersion = WindowsVersion.Unknown;
            OperatingSystem os = Environment.OSVersion;
            switch (os.Platform)
            {
                // On the Win9x family the major version is always 4, so only the minor number
                // separates 95 (4.0), 98 (4.10) and ME (4.90).
                case PlatformID.Win32Windows:
                    switch (os.Version.Minor)
                    {
                        case 0:
                            windowsVersion = WindowsVersion.Win95;
                            break;
                        case 10:
                            windowsVersion = WindowsVersion.Win98;
                            break;
                        case 90:
                            windowsVersion = WindowsVersion.WinME;
                            break;
                    }
                    break;
                // On the NT family the major number selects the generation. Example: version 5.1
                // goes to case 5, then minor 1, and gives winXP.
                case PlatformID.Win32NT:
                    switch (os.Version.Major)
                    {
                        case 3:
                            windowsVersion = WindowsVersion.NT351;
                            break;
                        case 4:
                            windowsVersion = WindowsVersion.NT40;
                            break;
                        // Any 5.x release other than 5.0 and 5.1 falls into the default and is
                        // reported as Win2003.
                        case 5:
                            switch (os.Version.Minor)
                            {
                                case 0:
                                    windowsVersion = WindowsVersion.Win2K;
                                    break;
                                case 1:
                                    windowsVersion = WindowsVersion.winXP;
                                    break;
                                default:
                                    windowsVersion = WindowsVersion.Win2003;
                                    break;
                            }
                            break;
                        // 6.0 is Vista. 6.1, 6.2 and 6.3 all map to Win7.
                        case 6:
                            if (os.Version.Minor == 0)
                            {
                                windowsVersion = WindowsVersion.Vista;
                            }
                            else
                            {
                                windowsVersion = WindowsVersion.Win7;
                            }
                            break;
                        // Majors above 6, such as 10, also map to Win7. Major numbers below 3 also
                        // land here.
                        default:
                            windowsVersion = WindowsVersion.Win7;
                            break;
                    }
                    break;
            }
            return windowsVersion;
        }

        /// <summary>
        /// 获取windows的系统是 64 还是 32 位
        /// </summary>
        /// <returns></returns>
        public WindowsBits GetWindowsBits()
        {
            // Relies only on the native architecture check and never on WMI. IsRunningOn64Bit
            // tries WMI first.
            if (IsPlatformX64())
                return WindowsBits.OS64Bits;
            else return WindowsBits.OS32Bits;
        }
        /// <summary>
        /// 输出如下部分：http://host:port
        /// 缩写
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public static string UriFullServer(Uri uri)
        {
            return uri.Scheme + "://" + uri.Host
                    + (uri.IsDefaultPort ? string.Empty : ":" + uri.Port);
        }


        /// <summary>
        /// Converts full-width digits and a few full-width symbols to their ASCII forms and copies
        /// every other character unchanged. A null num throws on num.Length.
        /// </summary>
        public static string BigNumToSmall(string num)
        {
            string outnum = string.Empty;
            int charint = 0;
            int charchange = 0;
            for (int i = 0; i < num.Length; i++)
            {
                char tempNum = num[i];
                charint = tempNum;
                charchange = tempNum;
                // The full-width digits U+FF10 to U+FF19 sit exactly 65248 above ASCII '0' to '9'.
                // Example: full-width five is 65301, and 65301 − 65248 = 53, which is '5'.
                if (charint >= 65296 && charint <= 65305) charchange = charint - 65248;
                if (charint == 65291) charchange = 43;//+号比对
                if (charint == 65293) charchange = 45;//-号比对
                if (charint == 65290) charchange = 42;//*号比对
                if (charint == 65295) charchange = 47; // /号比对
                // Both the full-width full stop and the ideographic full stop (U+3002) become '.'.
                if (charint == 65294 || charint == 12290) charchange = 46; //.号比对
                if (charint == 65288) charchange = 40; //(号比对
                if (charint == 65289) charchange = 41; //)号比对
                // When no mapping applied, charchange still equals charint and the original
                // character is kept.
                if (charchange == charint) outnum += num[i];
                else
                {
                    // Every mapped value is a small ASCII code, so the cast to char cannot fail.
                    // The empty catch never drops a character.
                    try
                    {
                        outnum += (char)charchange;
                    }
                    catch
                    {
                    }
                }
            }
            return outnum;
        }

        /// <summary>
        /// 解析QUERY_STRING
        /// </summary>
        /// <param name="queryString">request.QUERY_STRING</param>
        /// <returns>NameValueCollection</returns>
        public static NameValueCollection GetQueryString(string queryString)
        {
            return GetQueryString(queryString, null, true);
        }
        /// <summary>
        /// Splits on '&amp;' and then on the first '=' of each pair, and fills a case-insensitive
        /// collection, so "A=1" and "a=2" share one key. A repeated key keeps the last value
        /// written. Returns null for null or empty input, or when any step throws; the exception is
        /// logged.
        /// </summary>
        public static NameValueCollection GetQueryString(string queryString, Encoding encoding, bool isEncoded)
        {
            // Callers must treat null as "no parameters". An empty NameValueCollection is never
            // returned for empty input.
            if (string.IsNullOrEmpty(queryString))
                return null;
            try
            {
                // Removes every '?' anywhere in the string, not only a leading one. A literal '?'
                // inside a value is lost too.
                queryString = queryString.Replace("?", "");

                // The second IsNullOrEmpty check below catches input that was only '?' characters.
                // Such input returns an empty collection rather than null.
                NameValueCollection result = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
                if (!string.IsNullOrEmpty(queryString))
                {
                    int tokenCount = queryString.Length;
                    for (int i = 0; i < tokenCount; i++)
                    {
                        // Each pass of the outer for loop handles one pair. The inner while leaves
                        // i on the '&' (or at the end), and the for's i++ steps over it to the
                        // start of the next pair.
                        int startIndex = i;
                        int equalsIndex = -1;
                        // Only the first '=' is recorded, so later '=' characters stay in the
                        // value. Example: "k=a=b" gives key "k" and value "a=b".
                        while (i < tokenCount)
                        {
                            char ch = queryString[i];
                            if (ch == '=')
                            {
                                if (equalsIndex < 0)
                                {
                                    equalsIndex = i;
                                }
                            }
                            else if (ch == '&')
                            {
                                break;
                            }
                            i++;
                        }
                        string key = null;
                        string value = null;
                        // A pair without '=' keeps value null. Example: "a=1&flag" gives a="1" and
                        // flag=null.
                        if (equalsIndex >= 0)
                        {
                            key = queryString.Substring(startIndex, equalsIndex - startIndex);
                            value = queryString.Substring(equalsIndex + 1, (i - equalsIndex) - 1);
                        }
                        else
                        {
                            key = queryString.Substring(startIndex, i - startIndex);
                        }
                        // With isEncoded, both key and value pass through MyUrlDeCode. A null
                        // encoding there means the charset is guessed for each piece separately,
                        // so one pair could be read as UTF-8 and another as gb2312.
                        if (isEncoded)
                        {
                            result[MyUrlDeCode(key, encoding)] = MyUrlDeCode(value, encoding);
                        }
                        else
                        {
                            result[key] = value;
                        }
                        if ((i == (tokenCount - 1)) && (queryString[i] == '&'))
                        {
                            result[key] = string.Empty;
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                Utils.LogException(ex, "Utils.GetQueryString()");
                return null;
            }
        }
        /// <summary>
        /// 智能识别当前URL是UTF8还是GB2312编码，返回结果
        /// </summary>
        /// <param name="str">UrlString</param>
        /// <param name="encoding">null表示智能识别，非null按照指定编码处理</param>
        /// <returns></returns>
        public static string MyUrlDeCode(string str, Encoding encoding)
        {
            // A null value from a pair without '=' passes straight through as null.
            if (str == null)
                return null;
            // With no encoding given, the text is decoded as UTF-8 and encoded again. If that
            // round trip reproduces the input, ignoring case, UTF-8 is assumed; otherwise gb2312
            // is used. Example: "A+B" decodes to "A B", which re-encodes to "A+B", so UTF-8 is
            // chosen.
            if (encoding == null)
            {
                Encoding utf8 = Encoding.UTF8;
                //首先用utf-8进行解码                     
                string code = HttpUtility.UrlDecode(str.ToUpper(), utf8);
                //将已经解码的字符再次进行编码看是否与UrlString相同，如果相同则是用传入的编码种类 
                //否则，如果不相同就是用系统默认的页编码如(gb2312) 
                string encode = HttpUtility.UrlEncode(code, utf8).ToUpper();
                // Both sides are upper-cased so that "%e4" and "%E4" compare equal. The
                // uppercasing only affects this test and never the returned text.
                if (str.ToUpper() == encode)
                    encoding = System.Text.Encoding.UTF8;
                else encoding = Encoding.GetEncoding("gb2312");
            }
            // The final decode uses the original str, not the upper-cased copy, so letter case in
            // the result is kept.
            return HttpUtility.UrlDecode(str, encoding);
        }
        #region 复制,移动,删除
        /// <summary>
        /// 检查是否有新版本的文件，如果有，则替换当前版本的文件。
        /// 当把文件下载到临时文件夹后，再替换原文件。这里检查。用于在再次启动的时候，检查是否文件下载完整。
        /// 这里的检查方式，有新文件，且大小和服务器端相同，才算有新文件。
        /// </summary>
        /// <returns>true 替换了文件，false没有替换</returns>
        public static bool CheckAndReplaceTmpFile(string filename)
        {
            // Reads the expected file sizes from update.config in the working directory. The new
            // download is expected beside the target as "<filename>.tmp".
            string dir = Utils.GetCurrentDirectory();
            Config config = Config.LoadConfig(Path.Combine(dir, "update.config"));

            string fn = Path.Combine(dir, filename);
            FileInfo fi = new FileInfo(fn + ".tmp");
            // The temporary file is accepted only if it is non-empty and its length matches the
            // Size recorded for the entry whose Path equals filename. An incomplete download is
            // left in place, and false is returned.
            if (fi.Exists) //如果有新文件             
                if (fi.Length > 0 && fi.Length == config.UpdateFileList.Find(f => f.Path == filename).Size)
                    return Utils.MoveFile(fn + ".tmp", fn);
            return false;
        }
        /// <summary>
        /// 移动文件（如果目标有该文件，则会删除该文件）
        /// </summary>
        /// <param name="srcPhysicalFilename">源文件</param>
        /// <param name="descPhysicalFilename">目标文件</param>
        /// <returns>成功或失败</returns>
        public static bool MoveFile(string srcPhysicalFilename, string descPhysicalFilename)
        {
            try
            {
                // File.Move throws if the destination already exists, so the old file is deleted
                // first. If the delete fails, Move then throws, and the method logs it and returns
                // false.
                if (File.Exists(descPhysicalFilename))
                {
                    DeleteFile(descPhysicalFilename);
                }
                File.Move(srcPhysicalFilename, descPhysicalFilename);
            }
            catch (Exception ex)
            {
                LogException(ex, "Utils.MoveFile:" + srcPhysicalFilename + " to " + descPhysicalFilename);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="PhysicalFilename">文件名</param>
        /// <returns>true/false</returns>
        public static bool DeleteFile(string PhysicalFilename)
        {
            // A missing file returns false without logging, just like a failed delete. Callers
            // cannot tell the two apart from the result.
            if (!File.Exists(PhysicalFilename))
            {
                return false;
            }
            try
            {
                File.Delete(PhysicalFilename);
            }
            catch (Exception ex)
            {
                LogException(ex, "Utils.DeleteFile:" + PhysicalFilename);
                return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// 过滤 Json Char
        /// </summary>
        /// <param name="sourceStr"></param>
        /// <returns></returns> 
        public static string JsonCharFilter(string sourceStr)
        {
            // Backslashes must be doubled first. Otherwise the backslashes added by the later
            // replacements would be doubled again. Example: a quote becomes \" only because the
            // backslash step has already run.
            sourceStr = sourceStr.Replace("\\", "\\\\");
            sourceStr = sourceStr.Replace("\b", "\\b");
            sourceStr = sourceStr.Replace("\t", "\\t");
            sourceStr = sourceStr.Replace("\n", "\\n");
            sourceStr = sourceStr.Replace("\f", "\\f");
            sourceStr = sourceStr.Replace("\r", "\\r");
            sourceStr = sourceStr.Replace("\"", "\\\"");
            return sourceStr;
        }
        /// <summary>
        /// 根据名称找到并且杀掉,返回真表示有进程被杀掉
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool FindAndKillProcessByName(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            bool result = false;
            // The current process is read once so that its own instance can be skipped, even when
            // it has the name being searched for.
            Process thisProcess = Process.GetCurrentProcess();
            foreach (Process p in Process.GetProcesses())
            {
                string processName;
                // A process can exit between GetProcesses and this read, which throws
                // InvalidOperationException. That entry is skipped.
                try
                {
                    processName = p.ProcessName;
                }
                catch (InvalidOperationException)
                {
                    //进程刚刚退出，取不到名称
                    continue;
                }
                // Exact, case-sensitive comparison against ProcessName, which has no ".exe"
                // suffix. "notepad" matches, "notepad.exe" or "Notepad" does not.
                if (processName.Equals(name))
                {
                    if (p.Id != thisProcess.Id)
                    {
                        // A failure to kill one process, for example when access is denied, is
                        // logged and the loop goes on. The result is true if at least one Kill
                        // call returned without error.
                        try
                        {
                            p.Kill();
                            result = true;
                        }
                        catch (Exception ex)
                        {
                            LogException(ex, "FindAndKillProcessByName " + name);
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 是否是运行在64位windows下
        /// </summary>
        /// <returns></returns>
        public static bool IsRunningOn64Bit()
        {
            // An empty string means WMI gave no answer, either because the query threw or because
            // it returned no processors.
            string addWidthStr = AddressWidthByWmi();
            if (string.IsNullOrEmpty(addWidthStr))
            {
                // Tries to set the WMI service to start automatically and to start it, then asks
                // WMI once more. StartWMIService does not wait for the sc.exe runs, so the retry
                // may still find the service down.
                StartWMIService();
                addWidthStr = AddressWidthByWmi();
                // After a second empty answer, the native architecture check decides the result.
                if (string.IsNullOrEmpty(addWidthStr))
                {
                    return IsPlatformX64();
                }
            }
            // Any other width, such as "32", gives false.
            return addWidthStr == "64";
        }
        /// <summary>
        /// 用wmi访问windows的系统是 64 还是 32 位
        /// </summary>
        /// <returns></returns>
        public static string AddressWidthByWmi()
        {
            try
            {
                string result = string.Empty;
                ConnectionOptions oConn = new ConnectionOptions();
                ManagementScope oMs = new ManagementScope("\\\\localhost", oConn);
                //取CPU相关信息
                ObjectQuery oQuery = new ObjectQuery("select AddressWidth from Win32_Processor"); //虽然Win32_Processor是用于获取CPU信息但也包含了AddressWidth属性 
                ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMs, oQuery);
                ManagementObjectCollection oReturnCollection = oSearcher.Get();
                // If there are several processors, the value from the last one is kept. All of
                // them report the same width on one machine.
                foreach (ManagementObject oReturn in oReturnCollection)
                {
                    result = oReturn["AddressWidth"].ToString();
                }
                return result;
            }
            catch (Exception ex)
            {
                LogException(ex, "AddressWidthByWmi");
                return string.Empty;
            }
        }
        /// <summary>
        /// 试图启动WMI服务
        /// </summary>
        public static void StartWMIService()
        {
            try
            {
                Log("尝试自动启动WMI服务", "StartWMIService");
                // The first sc.exe run sets the Winmgmt service's start type to automatic, and the
                // second asks it to start. Both run hidden, and errors, including a missing
                // sc.exe, are swallowed.
                ProcessStartInfo startInfo = new ProcessStartInfo("sc.exe", "config Winmgmt start= auto") { CreateNoWindow = true, WorkingDirectory = Environment.ExpandEnvironmentVariables(@"%windir%\system32\"), WindowStyle = ProcessWindowStyle.Hidden };
                Process.Start(startInfo);
                startInfo = new ProcessStartInfo("sc.exe", "start Winmgmt") { CreateNoWindow = true, WorkingDirectory = Environment.ExpandEnvironmentVariables(@"%windir%\system32\"), WindowStyle = ProcessWindowStyle.Hidden };
                Process.Start(startInfo);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Same query as AddressWidthByWmi, but any WMI exception reaches the caller instead of
        /// being logged and turned into an empty string.
        /// </summary>
        public static string GetAddressWidth()
        {
            ConnectionOptions oConn = new ConnectionOptions();
            ManagementScope oMs = new ManagementScope("\\\\localhost", oConn);
            //取CPU相关信息
            ObjectQuery oQuery = new ObjectQuery("select AddressWidth from Win32_Processor"); //虽然Win32_Processor是用于获取CPU信息但也包含了AddressWidth属性 
            ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMs, oQuery);
            ManagementObjectCollection oReturnCollection = oSearcher.Get();
            string result = string.Empty;
            foreach (ManagementObject oReturn in oReturnCollection)
            {
                result = oReturn["AddressWidth"].ToString();
            }
            return result;
        }
        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="msg">日志内容</param>
        /// <param name="SourcePostion">来源的方法名称</param>
        public static void Log(string msg, string SourcePostion)
        {
            try
            {
                // The log file sits in the working directory, which may differ from the program
                // folder. Any I/O failure is swallowed, so logging never throws to the caller.
                string logfile = GetCurrentDirectory() + "\\客服通_log.txt";
                File.AppendAllText(logfile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " : 来自“" + SourcePostion + "”：" + msg + "\r\n");
            }
            catch { }
        }
        public static string GetCurrentDirectory()
        {
            string dir = Environment.CurrentDirectory;
            if (string.IsNullOrEmpty(dir))
            {
                dir = AppDomain.CurrentDomain.BaseDirectory;//BaseDirectory 有尾部 /
            }
            return dir;
        }
        /// <summary>
        /// 记录日志异常
        /// </summary>
        /// <param name="ex">异常</param>
        /// <param name="SourcePostion">来源的方法名称</param>
        public static void LogException(Exception ex, string SourcePostion)
        {
            try
            {
                // Concatenating a null InnerException or Source adds nothing, so an exception
                // without them still logs. SourcePostion appears twice, once in this text and once
                // in Log's line prefix.
                string msg = "来自“" + SourcePostion + "”的异常。" + ex.Message + "详细信息如下：" + Environment.NewLine
                                + "［InnerException］" + ex.InnerException + Environment.NewLine
                                + "［Source］" + ex.Source + Environment.NewLine
                                + "［TargetSite］" + ex.TargetSite + Environment.NewLine
                                + "［StackTrace］" + ex.StackTrace;
                Log(msg, SourcePostion);
            }
            catch { }
        }

        #region 获取转换数据


        /// <summary>
        /// 从DataRow从获取Bool值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="fieldname"></param>
        /// <param name="defval"></param>
        /// <returns></returns>
        public static bool GetBoolFromRow(DataRow row, string fieldname, bool defval)
        {
            // A missing column, a null value or DBNull returns defval. A value that
            // Convert.ToBoolean rejects, such as the string "yes", also returns defval through the
            // catch.
            if (!row.Table.Columns.Contains(fieldname) || row[fieldname] == null || row[fieldname] == DBNull.Value)
                return defval;
            try
            {
                return Convert.ToBoolean(row[fieldname]);
            }
            catch
            {
                return defval;
            }
        }
        public static string GetStringFromRow(DataRow row, string fieldname, string defval)
        {
            if (!row.Table.Columns.Contains(fieldname) || row[fieldname] == null || row[fieldname] == DBNull.Value)
                return defval;
            // Any value type is turned into text and trimmed. Example: a char column holding "ab
            // " gives "ab".
            return row[fieldname].ToString().Trim();
        }

        /// <summary>
        /// 从DataRowView从获取Int32值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="fieldname"></param>
        /// <param name="defval"></param>
        /// <returns></returns>
        public static int GetIntFromRow(DataRowView row, string fieldname, int defval)
        {
            return GetIntFromRow(row.Row, fieldname, defval);
        }
        public static string GetStringFromRow(DataRowView row, string fieldname, string defval)
        {
            return GetStringFromRow(row.Row, fieldname, defval);
        }
        public static bool GetBoolFromRow(DataRowView row, string fieldname, bool defval)
        {
            return GetBoolFromRow(row.Row, fieldname, defval);
        }
        /// <summary>
        /// 从DataRow从获取Int32值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="fieldname">字段名</param>
        /// <param name="defval">默认值</param>
        /// <returns></returns>
        public static int GetIntFromRow(DataRow row, string fieldname, int defval)
        {
            if (!row.Table.Columns.Contains(fieldname) || row[fieldname] == null || row[fieldname] == DBNull.Value)
                return defval;
            // Parsing goes through StrToInt, so decimals, spaces or values out of range give
            // defval instead of an exception. Example: 12.5 stored in a column gives defval.
            return StrToInt(row[fieldname].ToString(), defval);
        }

        /// <summary>
        /// 将对象转换为bool类型
        /// <param name="str">要转换的字符串</param>
        /// <param name="defaultValue">缺省值</param>
        /// <returns>转换后的bool类型结果</returns>
        public static bool StrToBool(string str, bool defValue)
        {
            if (string.IsNullOrEmpty(str))
                return defValue;
            // Only null or empty returns defValue. Any other text returns true if it contains
            // "true" or "1" anywhere, ignoring case, and otherwise false. Examples: "10" gives
            // true, "TRUE" gives true, "0" and "yes" give false.
            return Regex.IsMatch(str, "true|1", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 将对象转换为Int32类型
        /// </summary>
        /// <param name="str">要转换的字符串</param>
        /// <param name="defaultValue">缺省值</param>
        /// <returns>转换后的int类型结果</returns>
        public static int StrToInt(string str, int defValue)
        {
            if (str == null)
                return defValue;
            // Accepts only an optional minus sign followed by digits, at most 11 characters long.
            // Spaces, a plus sign or decimals give defValue.
            if (str.Length > 0 && str.Length <= 11 && Regex.IsMatch(str, @"^[-]?[0-9]+$"))
            {
                // Length limits keep Convert.ToInt32 from overflowing. Anything under 10
                // characters is converted. A 10-character value is converted only when it starts
                // with '1', and an 11-character value only when it starts with "-1". Example:
                // "1999999999" converts, while "2000000000" returns defValue.
                if ((str.Length < 10 || (str.Length == 10 && str[0] == '1')
                    || (str.Length == 11 && str[0] == '-' && str[1] == '1')))
                {
                    return Convert.ToInt32(str);
                }
            }
            return defValue;
        }
        #endregion

        /// <summary>
        /// 获取日志内容信息
        /// </summary>
        /// <param name="httphost"></param>
        /// <returns></returns>
        public static string GetLogContent(string httphost)
        {
            // Both requests go through GetPage with a 30-second timeout and return null when the
            // request fails or the server answers with an error status.
            return Utils.GetPage(httphost + "/do.ashx?action=getlogcontent", Encoding.UTF8);
        }
        /// <summary>
        /// 获取医院名称
        /// </summary>
        /// <param name="httphost"></param>
        /// <returns></returns>
        public static string GetHospitalName(string httphost)
        {
            return Utils.GetPage(httphost + "/do.ashx?action=GetHospitalName", Encoding.UTF8);
        }


        /// <summary>
        /// 得到局域网IP地址
        /// </summary>
        /// <returns></returns>
        public static string GetLanIPAddress()
        {
            // Takes the first address the resolver returns for this machine's name. On a machine
            // with several adapters, that may not be the one other clients can reach.
            string name = Dns.GetHostName();
            IPAddress ipadr = new IPAddress(Dns.GetHostByName(name).AddressList[0].Address);
            return ipadr.ToString();
        }

        /// <summary>
        /// 判断字符串是否为域名
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsDomain(string str)
        {
            return Regex.IsMatch(str, @"[a-zA-Z0-9][-a-zA-Z0-9]{0,62}(\.[a-zA-Z0-9][-a-zA-Z0-9]{0,62})+\.?", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Sends this client's server address to the remote service under the customer name. It
        /// first fills in the customer name from the server if it is missing, then rewrites the
        /// address to an IP form, and last sends a signed, encrypted GET request. The reply is
        /// ignored. A malformed host throws from new Uri.
        /// </summary>
        public static void SendHost(object objHost)
        {
            if (objHost == null)
                return;
            string host = objHost.ToString();
            if (string.IsNullOrEmpty(host))
            {
                return;
            }
            Uri uri = new Uri(host);
            ClientConfig cc = ClientConfig.GetConfig();
            // The customer name comes from the server given in objHost and is saved to the app
            // settings only when a non-empty name is returned, so later calls skip this request.
            if (string.IsNullOrEmpty(cc.KehuName))
            {
                cc.KehuName = Utils.GetPage(Utils.UriFullServer(uri) + "/do.ashx?action=getsyskehuname", Encoding.UTF8);
                if (!string.IsNullOrEmpty(cc.KehuName))
                {
                    ClientConfig.SetAppSettingsValue("KehuName", cc.KehuName);
                }
            }
            //如果不是域名，则进行域名解析
            if (!Utils.IsDomain(uri.Host))
            {
                // The host is replaced by its first resolved address, and the port is written out
                // explicitly.
                IPAddress ipadr = new IPAddress(Dns.GetHostByName(uri.Host).AddressList[0].Address);
                host = uri.Scheme + "://" + ipadr.ToString() + ":" + uri.Port;
                uri = new Uri(host);
            }
            if (uri.Host.Equals("127.0.0.1") || uri.Host.Equals("localhost"))
            {
                host = uri.Scheme + "://" + Utils.GetLanIPAddress() + ":" + uri.Port;
                uri = new Uri(host);
            }
            host = Utils.UriFullServer(uri);
            // The signature is the MD5 of host, a fixed string and the customer name, in that
            // order. The receiving side has to rebuild the same string, so none of the parts can
            // change alone.
            string sn = Utils.USER_MD5(host + "SIGN_SALT_PLACEHOLDER" + cc.KehuName);
            // Host and customer name are DES-encrypted and URL-encoded because the ciphertext can
            // contain '+', '/' and '=', which would otherwise break the query string.
            string sendurl = cc.ServiceUrl + "/kftclient/do.ashx?a=send&host=" + Utils.UrlEncode(Utils.DESEncrypt_SyncClient(host)) + "&sn=" + sn + "&kh=" + Utils.UrlEncode(Utils.DESEncrypt_SyncClient(cc.KehuName));
            if (cc.IsDebug)
            {
                Utils.Log("host=" + host, "SendHost");
                Utils.Log("sendurl=" + sendurl, "SendHost");
            }
            // The return value is discarded, so a failed send is not detected or logged here.
            GetPage(sendurl, Encoding.UTF8);
        }

        public static string[] GetHosts()
        {
            ClientConfig cc = ClientConfig.GetConfig();
            string sn = Utils.USER_MD5("SIGN_SALT_PLACEHOLDER" + cc.KehuName);
            string geturl = cc.ServiceUrl + "/kftclient/do.ashx?a=get&kh=" + Utils.UrlEncode(Utils.DESEncrypt_SyncClient(cc.KehuName)) + "&sn=" + sn;
            if (cc.IsDebug)
            {
                Utils.Log("geturl=" + geturl, "GetHosts");
            }
            string str = Utils.GetPage(geturl, Encoding.UTF8);
            if (string.IsNullOrEmpty(str))
                return null;
            else
            {
                // The reply lists encrypted hosts separated by "|||", and empty segments are
                // dropped. Example: "X|||Y|||" gives two entries.
                var strs = str.Split(new string[] { "|||" }, StringSplitOptions.RemoveEmptyEntries);
                if (strs != null && strs.Length > 0)
                {
                    for (int i = 0; i < strs.Length; i++)
                    {
                        // An entry that fails to decrypt becomes an empty string and is kept in
                        // the array, so callers may receive empty hosts.
                        strs[i] = Utils.DESDecrypt_SyncClient(strs[i]);
                    }
                }
                return strs;
            }
        }
        /// <summary>
        /// 清空线上的所有kft版的地址
        /// </summary>
        public static void ClearHosts()
        {
            ClientConfig cc = ClientConfig.GetConfig();
            string sn = Utils.USER_MD5("SIGN_SALT_PLACEHOLDER" + cc.KehuName);
            string geturl = cc.ServiceUrl + "/kftclient/do.ashx?a=clear&kh=" + Utils.UrlEncode(Utils.DESEncrypt_SyncClient(cc.KehuName)) + "&sn=" + sn;
            string str = Utils.GetPage(geturl, Encoding.UTF8);
            // Only the exact reply "ok" counts as success. A null reply from a failed request is
            // logged as a failure.
            if (!string.IsNullOrEmpty(str) && str == "ok")
            {
                Utils.Log("ClearHosts 成功", "Utils.ClearHosts");
            }
            else
                Utils.Log("ClearHosts 失败", "Utils.ClearHosts");
        }

        /// <summary>
        /// 32位MD5加密
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string USER_MD5(string str)
        {
            // Uses the system's default ANSI code page, so the same non-ASCII input can hash
            // differently on machines with different code pages. The remote signature check
            // depends on this.
            byte[] oldbytes = System.Text.Encoding.Default.GetBytes(str);
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            oldbytes = md5.ComputeHash(oldbytes);
            string hash = "";
            // Each of the 16 hash bytes adds two characters, giving 32 characters in total.
            for (int i = 0; i < oldbytes.Length; i++) //Length = 16
                hash += oldbytes[i].ToString("x").PadLeft(2, 'a');
            return hash;
        }

        /// <summary>
        /// Url编码函数
        /// </summary>
        /// <param name="str">要编码的字符串</param>
        /// <returns>编码后的字符串</returns>
        public static string UrlEncode(string str)
        {
            // Null becomes an empty string so that callers can concatenate the result without
            // checks. Encoding uses HttpUtility's default UTF-8.
            if (str == null)
            {
                return string.Empty;
            }
            return System.Web.HttpUtility.UrlEncode(str);
        }
        /// <summary>
        /// URL解码函数
        /// </summary>
        /// <param name="str">要解码的字符串</param>
        /// <returns>解码后的字符串</returns>
        public static string UrlDecode(string str)
        {

            return System.Web.HttpUtility.UrlDecode(str);
        }


        /// <summary>
        /// 读取页面内容
        /// </summary>
        /// <param name="url">要读取的url</param>
        /// <param name="myEncoding">页面的编码格式</param>
        /// <returns>返回值</returns>
        public static string GetPage(string url, Encoding myEncoding)
        {
            // 30 seconds is the default timeout for every GET made through this overload.
            return GetPage(url, myEncoding, 30);
        }

        /// <summary>
        /// 读取页面内容
        /// </summary>
        /// <param name="url">要读取的url</param>
        /// <param name="myEncoding">页面的编码格式</param>
        /// <param name="timeout">超时秒数</param>
        /// <returns>返回值</returns>
        public static string GetPage(string url, Encoding myEncoding, int TimeOut)
        {
            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                Uri uri = new Uri(url);
                // The Referer is only the scheme and host of the target. It leaves out the port
                // and path.
                webRequest.Referer = uri.Scheme + "://" + uri.Host;
                webRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.0; WPS; .NET CLR 2.0.50727)";
                webRequest.Accept = "*/*";
                // TimeOut is in seconds, and HttpWebRequest.Timeout takes milliseconds. Example:
                // 30 gives 30000.
                webRequest.Timeout = 1000*TimeOut;
                webRequest.Method = "GET";
                // GetResponse throws for 4xx and 5xx statuses, so an error page is reported as
                // null, the same as a network failure.
                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                using (System.IO.StreamReader responseStream = new System.IO.StreamReader(webResponse.GetResponseStream(), myEncoding))
                {
                    return responseStream.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// 读取页面内容
        /// </summary>
        /// <param name="url">要读取的url</param>
        /// <param name="myEncoding">页面的编码格式</param>
        /// <param name="timeout">超时秒数</param>
        /// <returns>返回值</returns>
        public static HttpStatusCode CheckPage(string url, Encoding myEncoding, int TimeOut)
        {
            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                Uri uri = new Uri(url);
                webRequest.Referer = uri.Scheme + "://" + uri.Host;
                webRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.0; WPS; .NET CLR 2.0.50727)";
                webRequest.Accept = "*/*";
                webRequest.Timeout = 1000 * TimeOut;
                webRequest.Method = "GET";
                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                {
                    return webResponse.StatusCode;
                }
            }
            catch (WebException wex)
            {
                // An HTTP error status arrives as a WebException that carries the response, so its
                // real code, such as 404 or 500, is returned.
                if (wex.Response != null)
                {
                    return ((HttpWebResponse)wex.Response).StatusCode;
                }
                else return HttpStatusCode.SeeOther;
            }
            catch (Exception ex)
            {
                // SeeOther stands for "no HTTP answer", such as a timeout, DNS failure or bad URL.
                // CheckKFTHost treats it as unreachable.
                return HttpStatusCode.SeeOther;
            }
        }
        /// <summary>
        /// 检查客服通
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static bool CheckKFTHost(string url, int timeout)
        {
            if (string.IsNullOrEmpty(url))
                return false;
            var hs = Utils.CheckPage(url, Encoding.UTF8, timeout);
            // A 500 still shows that a server answered at that address, so it counts as reachable
            // along with 200. Redirects, 404 and the SeeOther value give false.
            if (hs == HttpStatusCode.OK
                || hs == HttpStatusCode.InternalServerError)
                return true;
            return false;
        }
        /// <summary>
        /// 检查客服通
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static bool CheckKFTHost(string url)
        {
            // 15 seconds is the default timeout for host checks.
            return CheckKFTHost(url, 15);
        }
        /// <summary>
        /// 向页面发送数据，返回页面原文
        /// </summary>
        /// <param name="url">页面网址</param>
        /// <param name="postData">要发送的数据，键值对格式的字符串</param>
        /// <param name="myEncoding">页面的编码格式</param>
        /// <returns>返回值</returns>
        public static string PostPage(string url, string postData, Encoding myEncoding)
        {
            try
            {
                // The body is encoded with myEncoding, and the same encoding decodes the reply.
                // The server has to use the same charset for form data.
                byte[] postdatabyte = myEncoding.GetBytes(postData);

                //网页地址
                HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                //页面解析的地址
                webRequest.Referer = url;
                //说明
                webRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.0; WPS; .NET CLR 2.0.50727)";
                webRequest.Accept = "image/gif, image/x-xbitmap,image/jpeg, image/pjpeg, application/x-shockwave-flash, */*";
                //同上面发送GET时的Timeout一样。
                webRequest.Timeout = 15000;
                //指示发送请求的方式
                webRequest.Method = "POST";
                //发送内容的类型
                webRequest.ContentType = "application/x-www-form-urlencoded";
                //要发送内容的长度
                webRequest.ContentLength = postdatabyte.Length;
                //创建发送数据的Stream(System.IO.Stream)
                System.IO.Stream requestStream = webRequest.GetRequestStream();
                //发送用系统默认编码获取的二进制码
                requestStream.Write(postdatabyte, 0, postdatabyte.Length);
                // ContentLength must be set before GetRequestStream, and the stream must be closed
                // before GetResponse, or the request is not sent complete.
                requestStream.Close();

                //取回服务器响应数据
                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                // The timeout is fixed at 15 seconds, and any failure, including an error status,
                // returns null.
                using (System.IO.StreamReader responseStream = new System.IO.StreamReader(webResponse.GetResponseStream(), myEncoding))
                {
                    return responseStream.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                return null;
            }

        }
        /// <summary>
        /// AES加密算法
        /// </summary>
        /// <param name="Data">欲加密的字节数组</param>
        /// <param name="Key">密钥</param>
        /// <param name="Vector">初始化向量</param>
        /// <returns></returns>
        public static byte[] AESEncrypt(byte[] Data, string Key, string Vector)
        {
            // The key string is padded with spaces to 32 characters, and the first 32 UTF-8 bytes
            // are used, giving AES-256. Example: "abc" becomes "abc" plus 29 spaces. A longer key,
            // or multibyte characters, is cut at 32 bytes. The padding guarantees at least 32
            // bytes, so Array.Copy never runs short.
            Byte[] bKey = new Byte[32];
            // This runs before the try, so a null Key or Vector throws to the caller instead of
            // returning null.
            Array.Copy(Encoding.UTF8.GetBytes(Key.PadRight(bKey.Length)), bKey, bKey.Length);

            Byte[] bVector = new Byte[16];
            Array.Copy(Encoding.UTF8.GetBytes(Vector.PadRight(bVector.Length)), bVector, bVector.Length);

            Byte[] Cryptograph = null; // 加密后的密文

            // Rijndael.Create defaults to a 128-bit block, CBC mode and PKCS7 padding, and
            // AESDecrypt relies on the same defaults.
            Rijndael Aes = Rijndael.Create();
            try
            {
                // 开辟一块内存流
                using (MemoryStream Memory = new MemoryStream())
                {
                    // 把内存流对象包装成加密流对象
                    using (CryptoStream Encryptor = new CryptoStream(Memory,
                    Aes.CreateEncryptor(bKey, bVector),
                    CryptoStreamMode.Write))
                    {
                        // 明文数据写入加密流
                        Encryptor.Write(Data, 0, Data.Length);
                        // FlushFinalBlock writes the last padded block into Memory, so ToArray is
                        // read only after it has run.
                        Encryptor.FlushFinalBlock();

                        Cryptograph = Memory.ToArray();
                    }
                }
            }
            catch
            {
                // Any failure during encryption returns null rather than throwing.
                Cryptograph = null;
            }

            return Cryptograph;
        }

        /// <summary>
        /// AES解密
        /// </summary>
        /// <param name="Data">被解密的密文</param>
        /// <param name="Key">密钥</param>
        /// <param name="Vector">初始化向量</param>
        /// <returns>明文</returns>
        public static byte[] AESDecrypt(byte[] Data, string Key, string Vector)
        {
            Byte[] bKey = new Byte[32];
            // Keys and vectors are derived the same way as in AESEncrypt, so the same two strings
            // are needed to decrypt.
            Array.Copy(Encoding.UTF8.GetBytes(Key.PadRight(bKey.Length)), bKey, bKey.Length);

            Byte[] bVector = new Byte[16];
            Array.Copy(Encoding.UTF8.GetBytes(Vector.PadRight(bVector.Length)), bVector, bVector.Length);

            Byte[] original = null; // 解密后的明文

            Rijndael Aes = Rijndael.Create();
            try
            {
                // 开辟一块内存流，存储密文
                using (MemoryStream Memory = new MemoryStream(Data))
                {
                    // 把内存流对象包装成加密流对象
                    using (CryptoStream Decryptor = new CryptoStream(Memory,
                    Aes.CreateDecryptor(bKey, bVector),
                    CryptoStreamMode.Read))
                    {
                        // 明文存储区
                        using (MemoryStream originalMemory = new MemoryStream())
                        {
                            // Decrypts in 1 KB chunks until Read returns 0, so input of any length
                            // works.
                            Byte[] Buffer = new Byte[1024];
                            Int32 readBytes = 0;
                            while ((readBytes = Decryptor.Read(Buffer, 0, Buffer.Length)) > 0)
                            {
                                originalMemory.Write(Buffer, 0, readBytes);
                            }

                            original = originalMemory.ToArray();
                        }
                    }
                }
            }
            catch
            {
                // A wrong key or vector, or corrupted data, usually fails the padding check and
                // ends here as null. A null Data also lands here.
                original = null;
            }

            return original;
        }



        ///   <summary>    
        ///   移动电话格式校验      
        ///   </summary>   
        ///   <param     name=“str”> 需要被校验的字符串 </param>    
        ///   <returns>    
        ///   如果符合则返回true，否则返回false    
        ///   </returns>    
        public static bool IsMobile(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            else
            {
                // Accepts an 11-digit run that starts with 13, 15 or 18.
                Regex reg = new Regex(@"(13|15|18)\d{9}", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                return reg.IsMatch(str);
            }

        }

        /// <summary>判断输入的字符串是否是一个合法的Email地址</summary>  
        public static bool IsValidEmail(string strEmail)
        {
            // The local part allows letters, digits, underscore, dot and hyphen. The domain is
            // either dotted labels or a bracketed dotted-number prefix, and it ends in a 2–4
            // letter suffix or 1–3 digits. A null strEmail throws.
            return Regex.IsMatch(strEmail, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        }

        /// <summary>判断输入的字符串是否是一个合法的URL</summary>  
        public static bool IsURL(string strUrl)
        {
            Uri res;
            // Only absolute URIs pass, so a relative path such as "/a/b" returns false.
            return Uri.TryCreate(strUrl, UriKind.Absolute, out res);
        }
        /// <summary>判断输入的字符串是否表示一个合法的日期时间</summary>
        public static bool IsValidDateTime(string strDateTime)
        {
            // Expects a four-digit year, a one- or two-digit month and day separated by '-', at
            // least one space, then two-digit hour, minute and second separated by ':'. The ranges
            // are checked only digit by digit.
            return Regex.IsMatch(strDateTime, @"^\d{4}\-[0-1]?[0-9]{1}\-[0-3]?[0-9]{1} {1,}[0-2]{1}[0-9]{1}:[0-5]{1}[0-9]{1}:[0-5]{1}[0-9]{1}$");
        }

        /// <summary>
        /// 进行md5加密，加密后字符串为一定长度：32位
        /// 如：
        /// “admin123”，加密后结果为：“0192023a7bbd73250516f069df18b500”
        /// 
        /// 引用了命名空间：using System.Web.Security;
        /// </summary>
        /// <param name="str">需要加密的字符串</param>
        /// <returns></returns>
        public static string MD5(string str)
        {

            // Unlike USER_MD5, both the hashing and the hex text come from FormsAuthentication,
            // which hashes the UTF-8 bytes of str, so the two methods can differ for the same
            // input.
            return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5");

        }

        /// <summary>
        /// 本地客户端专用
        /// </summary> 
        /// <param name="str"></param> 
        /// <returns></returns>
        public static string DESEncrypt_SyncClient(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            try
            {
                // DESDecrypt_SyncClient sets the same key and IV, and the remote service must use
                // the same values for the host exchange in SendHost, GetHosts and ClearHosts to
                // work.
                PDSASymmetric des = new PDSASymmetric(PDSASymmetric.PDSAEncryptionType.DES_CBC_PKCS7);
                des.key = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
                des.IV = new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 };
                // Null, empty input and any encryption failure all return an empty string, so an
                // empty result does not show which case happened.
                return des.Encrypt(str);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// 本地客户端专用
        /// </summary> 
        /// <param name="str"></param> 
        /// <returns></returns>
        public static string DESDecrypt_SyncClient(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            try
            {
                PDSASymmetric des = new PDSASymmetric(PDSASymmetric.PDSAEncryptionType.DES_CBC_PKCS7);
                des.key = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
                des.IV = new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 };
                // Ciphertext that cannot be decrypted gives an empty string. GetHosts keeps such
                // entries.
                return des.Decrypt(str);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="message"></param>
        public static void SendMail(MailMessage message)
        {
            try
            {
                // The SMTP server and account are fixed. Any send error is swallowed, so callers
                // cannot tell whether the mail went out.
                string smtpserver = "mail.example";
                SmtpClient client = new SmtpClient(smtpserver);
                client.UseDefaultCredentials = false;
                client.Credentials = new NetworkCredential("notify@mail.example", "SMTP_PASSWORD_PLACEHOLDER");
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                // The SmtpClient is not disposed after sending.
                client.Send(message);


            }
            catch
            {

            }
        }
        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="strSubject"></param>
        /// <param name="strBody"></param>
        public static void SendMail(string strSubject, string strBody)
        {
            string mailto = "support@mail.example";
            MailMessage message = new MailMessage("notify@mail.example", mailto);

            message.Subject = strSubject;
            // The body is sent as HTML, so plain newlines are turned into line-break tags to keep
            // the lines apart. A null strBody throws here, before any mail is built.
            message.Body = strBody.Replace("\n", "<BR />");


            // Every message also goes as a blind copy to a fixed second mailbox.
            message.Bcc.Add("archive@mail.example");

            message.BodyEncoding = Encoding.UTF8;
            message.SubjectEncoding = Encoding.UTF8;
            message.IsBodyHtml = true;
            message.Priority = MailPriority.High;
            // Sending goes through the overload above, which swallows any error.
            SendMail(message);
        }

    }

}//namespace
