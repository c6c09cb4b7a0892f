// 客户端类库的公共调用（JOBS 18–25），在测试进程内调用
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using Xunit;
using 客户端类库.dormeren.lanremex.com;

namespace KeFuTong.Tests
{
    /// <summary>
    /// Each test gets a fresh instance of this class under xUnit, so every test runs in its own
    /// directory from Harness.TempDir; config and log files that the library writes through
    /// relative names land there and not in a shared place.
    /// </summary>
    public class LibraryTests : IDisposable
    {
        /// <summary>
        /// Captured before the constructor changes the directory, so Dispose can put the
        /// process-wide current directory back.
        /// </summary>
        private readonly string oldDir = Environment.CurrentDirectory;
        private readonly string dir = Harness.TempDir();

        public LibraryTests()
        {
            // The current directory is process-wide. Relative names used below, such as
            // "update.config" and "客服通_log.txt", resolve against this temporary directory only
            // while it stays set.
            Environment.CurrentDirectory = dir;
        }

        public void Dispose()
        {
            // Restores the original directory so later code in the same process does not keep
            // using this test's temporary folder.
            Environment.CurrentDirectory = oldDir;
        }

        [Fact]
        public void ClientConfig_读写配置()
        {
            // With nothing written yet, GetConfig is expected to return null rather than an empty
            // config object.
            Assert.Null(ClientConfig.GetConfig());
            ClientConfig.SetAppSettingsValue("HttpServer", "http://127.0.0.1:1");
            ClientConfig.SetAppSettingsValue("RecordingSaveDays", "9");
            ClientConfig.SetAppSettingsValue("IsDebug", "true");
            // HttpServer is written a second time, so the read below checks that an existing key
            // is overwritten: port 2 must win over port 1.
            ClientConfig.SetAppSettingsValue("HttpServer", "http://127.0.0.1:2");
            ClientConfig config = ClientConfig.GetConfig();
            Assert.Equal("http://127.0.0.1:2", config.HttpServer);
            // The value was stored as the text "9" and must come back as the int 9.
            Assert.Equal(9, config.RecordingSaveDays);
            Assert.True(config.IsDebug);
            // DiallingCode was never written and is expected to read back as an empty string, not
            // null.
            Assert.Equal(string.Empty, config.DiallingCode);
        }

        [Fact]
        public void SendHost_GetHosts_ClearHosts_厂商服务登记地址()
        {
            using (Harness.Server crm = Harness.StartCrm())
            {
                ClientConfig.SetAppSettingsValue("ServiceUrl", crm.Url);
                // After registering with the service at ServiceUrl, the saved config is expected
                // to carry a non-empty KehuName.
                Utils.SendHost(crm.Url);
                ClientConfig config = ClientConfig.GetConfig();
                Assert.False(string.IsNullOrEmpty(config.KehuName));
                string[] hosts = Utils.GetHosts();
                Assert.Equal(new[] { "http://" + Utils.GetLanIPAddress() + ":" + crm.Port }, hosts);
                Utils.ClearHosts();
                // After clearing, both null and an empty array count as no hosts.
                Assert.True(Utils.GetHosts() == null || Utils.GetHosts().Length == 0);
                // The outcome of ClearHosts is checked only through the log file in the working
                // directory, once for success and once for failure.
                Assert.Contains("ClearHosts 成功", File.ReadAllText("客服通_log.txt"));
                // 厂商服务不可达
                ClientConfig.SetAppSettingsValue("ServiceUrl", "http://127.0.0.1:" + Harness.FreePort());
                // ServiceUrl now points at a port with no listener, and GetHosts must give null
                // instead of throwing.
                Assert.Null(Utils.GetHosts());
                Utils.ClearHosts();
                Assert.Contains("ClearHosts 失败", File.ReadAllText("客服通_log.txt"));
            }
        }

        [Fact]
        public void Http_取页_提交_检查()
        {
            using (Harness.Server crm = Harness.StartCrm())
            {
                Assert.Contains("医院用户登录", Utils.GetPage(crm.Url + "/login.aspx", Encoding.UTF8));
                Assert.Contains("zhang", Utils.PostPage(crm.Url + "/login.aspx", "user=zhang&password=1", Encoding.UTF8));
                // CheckPage returns the HTTP status code. Here it is 404 for a path that the
                // server does not serve.
                Assert.Equal(HttpStatusCode.NotFound, Utils.CheckPage(crm.Url + "/none.aspx", Encoding.UTF8, 5));
                Assert.True(Utils.CheckKFTHost(crm.Url + "/login.aspx"));
                Assert.False(Utils.CheckKFTHost(crm.Url + "/none.aspx", 5));
                // A null URL gives false and no exception.
                Assert.False(Utils.CheckKFTHost(null));
                Assert.False(string.IsNullOrEmpty(Utils.GetHospitalName(crm.Url)));
                // GetLogContent returns the server's request log, which must already list the
                // login page requested above.
                Assert.Contains("/login.aspx", Utils.GetLogContent(crm.Url));
            }
            // A free port with no server behind it, so every call below hits a refused connection.
            string closed = "http://127.0.0.1:" + Harness.FreePort();
            Assert.Null(Utils.GetPage(closed + "/login.aspx", Encoding.UTF8));
            Assert.Null(Utils.PostPage(closed + "/login.aspx", "a=1", Encoding.UTF8));
            // On a refused connection, CheckPage reports SeeOther instead of throwing or returning
            // null.
            Assert.Equal(HttpStatusCode.SeeOther, Utils.CheckPage(closed, Encoding.UTF8, 5));
        }

        [Fact]
        public void CheckAndReplaceTmpFile_只替换完整的新文件()
        {
            // update.config gives the expected size of each file: 3 bytes for a.dll and 5 bytes
            // for b.dll.
            File.WriteAllText("update.config", "<?xml version=\"1.0\"?><Config><UpdateFileList>"
                + "<UpdateFile><Path>a.dll</Path><Size>3</Size></UpdateFile>"
                + "<UpdateFile><Path>b.dll</Path><Size>5</Size></UpdateFile></UpdateFileList></Config>");
            File.WriteAllText("a.dll", "old");
            File.WriteAllText("a.dll.tmp", "new");
            File.WriteAllText("b.dll", "old");
            // b.dll.tmp holds 2 bytes while 5 are listed, so it counts as an incomplete download.
            File.WriteAllText("b.dll.tmp", "ne");
            // "new" is 3 bytes and matches the listed size, so the temp file replaces a.dll and is
            // then removed.
            Assert.True(Utils.CheckAndReplaceTmpFile("a.dll"));
            Assert.Equal("new", File.ReadAllText("a.dll"));
            Assert.False(File.Exists("a.dll.tmp"));
            // An incomplete temp file makes the call return false and leaves the old b.dll
            // untouched.
            Assert.False(Utils.CheckAndReplaceTmpFile("b.dll"));
            Assert.Equal("old", File.ReadAllText("b.dll"));
            // c.dll has no temp file and no entry in the list, and the result is false.
            Assert.False(Utils.CheckAndReplaceTmpFile("c.dll"));
        }

        [Fact]
        public void 文字处理与校验()
        {
            // '+' decodes to a space, and the UTF-8 escapes %E4%B8%AD decode to 中.
            Assert.Equal("a b", Utils.GetQueryString("?x=a+b&y=%E4%B8%AD")["x"]);
            Assert.Equal("中", Utils.GetQueryString("?x=a+b&y=%E4%B8%AD")["y"]);
            // These two bytes are not valid UTF-8, yet they must decode to the same character.
            // Without an explicit encoding, GetQueryString therefore has to fall back to a second
            // encoding.
            Assert.Equal("中", Utils.GetQueryString("y=%D6%D0")["y"]);
            // Lower-case hex escapes are accepted, and the plain 'a' after the escape stays as it
            // is.
            Assert.Equal("中a", Utils.GetQueryString("y=%e4%b8%ada")["y"]);
            // With UTF-8 given and the flag false, the incomplete sequence %E4 is kept as raw
            // text. The bare key "z" with no '=' does not break the parse.
            Assert.Equal("%E4", Utils.GetQueryString("y=%E4&z", Encoding.UTF8, false)["y"]);
            // Empty input returns null, not an empty collection.
            Assert.Null(Utils.GetQueryString(""));
            // null encodes to an empty string.
            Assert.Equal(string.Empty, Utils.UrlEncode(null));
            Assert.Equal("a b", Utils.UrlDecode(Utils.UrlEncode("a b")));
            // Full-width digits, brackets and operators become their ASCII forms, and the
            // ideographic full stop becomes '.'.
            Assert.Equal("010-1234(5)+*/.", Utils.BigNumToSmall("０１０－１２３４（５）＋＊／。"));
            Assert.Equal(-12, Utils.StrToInt("-12", 0));
            // 2147483648 is int.MaxValue + 1, so the overflow falls back to the default 7. The
            // non-numeric "1a" falls back the same way.
            Assert.Equal(7, Utils.StrToInt("2147483648", 7));
            Assert.Equal(7, Utils.StrToInt("1a", 7));
            Assert.True(Utils.StrToBool("True", false));
            // "no" yields false even though the default is true. Only null below falls back to the
            // default.
            Assert.False(Utils.StrToBool("no", true));
            Assert.True(Utils.StrToBool(null, true));
            // The mobile number may sit inside other text.
            Assert.True(Utils.IsMobile("tel 13812345678"));
            Assert.False(Utils.IsMobile("12812345678"));
            Assert.True(Utils.IsValidEmail("a.b@mail.ex"));
            // A domain without a dot is rejected.
            Assert.False(Utils.IsValidEmail("a@b"));
            Assert.True(Utils.IsURL("http://127.0.0.1:82/x"));
            // No scheme and an embedded space: not a URL.
            Assert.False(Utils.IsURL("127.0.0.1:82/x y"));
            Assert.True(Utils.IsValidDateTime("2026-12-18 23:01:21"));
            // A date with no time part is rejected.
            Assert.False(Utils.IsValidDateTime("2026-12-18"));
            Assert.True(Utils.IsDomain("kftserver.example"));
            // A single-label name is not accepted as a domain.
            Assert.False(Utils.IsDomain("localhost"));
            // As C# literals, the input is a\b" and the expected output is a\\b\". Backslash and
            // quote are escaped, and control characters become \n, \t and \r.
            Assert.Equal("a\\\\b\\\"", Utils.JsonCharFilter("a\\b\""));
            Assert.Equal("a\\nb\\tc\\r", Utils.JsonCharFilter("a\nb\tc\r"));
            // The default HTTP port 80 is dropped from the result, while a non-default port such
            // as 82 is kept.
            Assert.Equal("http://a.example", Utils.UriFullServer(new Uri("http://a.example:80/x")));
            Assert.Equal("http://a.example:82", Utils.UriFullServer(new Uri("http://a.example:82/x")));
            // Row 0 holds " 5 " with padding, and row 1 holds DBNull. These cover the trimming,
            // parse-failure and null paths of the row helpers.
            DataTable table = new DataTable();
            table.Columns.Add("n");
            table.Rows.Add(" 5 ");
            table.Rows.Add(DBNull.Value);
            // The string helper trims " 5 " to "5".
            Assert.Equal("5", Utils.GetStringFromRow(table.Rows[0], "n", "d"));
            // The int helper does not accept the padded " 5 " and returns the default -1.
            Assert.Equal(-1, Utils.GetIntFromRow(table.Rows[0], "n", -1));
            // The DataRowView overload returns the default 3 for a DBNull value.
            Assert.Equal(3, Utils.GetIntFromRow(table.DefaultView[1], "n", 3));
            // A column that does not exist returns the default instead of throwing.
            Assert.True(Utils.GetBoolFromRow(table.Rows[0], "missing", true));
        }

        [Fact]
        public void 摘要与加解密()
        {
            // MD5 yields upper-case hex, 32 characters for the 16-byte digest.
            Assert.Equal("0192023A7BBD73250516F069DF18B500", Utils.MD5("admin123"));
            // USER_MD5 gives a different lower-case text from MD5 for the same input.
            Assert.Equal("a192a23a7bbd7325a516f069df18b5a0", Utils.USER_MD5("admin123"));
            byte[] data = Encoding.UTF8.GetBytes("客服通");
            // "key" and "iv" are far shorter than AES key and block sizes, so AESEncrypt must
            // derive full-length values from them.
            byte[] cipher = Utils.AESEncrypt(data, "key", "iv");
            Assert.NotEqual(data, cipher);
            Assert.Equal(data, Utils.AESDecrypt(cipher, "key", "iv"));
            // Three bytes are not a whole 16-byte AES block, so decryption fails and returns null
            // instead of throwing.
            Assert.Null(Utils.AESDecrypt(new byte[] { 1, 2, 3 }, "key", "iv"));
            string des = Utils.DESEncrypt_SyncClient("http://127.0.0.1:82");
            Assert.NotEqual("http://127.0.0.1:82", des);
            Assert.Equal("http://127.0.0.1:82", Utils.DESDecrypt_SyncClient(des));
            // Invalid Base64 decrypts to an empty string, and null encrypts to an empty string.
            Assert.Equal(string.Empty, Utils.DESDecrypt_SyncClient("not base64!"));
            Assert.Equal(string.Empty, Utils.DESEncrypt_SyncClient(null));
        }

        [Fact]
        public void 文件_日志_进程()
        {
            File.WriteAllText("a.txt", "a");
            File.WriteAllText("b.txt", "b");
            // MoveFile overwrites the existing destination b.txt.
            Assert.True(Utils.MoveFile("a.txt", "b.txt"));
            Assert.Equal("a", File.ReadAllText("b.txt"));
            // a.txt has already been moved away, so moving it again returns false.
            Assert.False(Utils.MoveFile("a.txt", "c.txt"));
            Assert.True(Utils.DeleteFile("b.txt"));
            // The file is already gone, so a second delete returns false.
            Assert.False(Utils.DeleteFile("b.txt"));
            Utils.Log("消息", "来源");
            Utils.LogException(new InvalidOperationException("异常"), "来源2");
            // The log is read from the folder that GetCurrentDirectory returns, where Log and
            // LogException write in this test.
            string log = File.ReadAllText(Path.Combine(Utils.GetCurrentDirectory(), "客服通_log.txt"));
            Assert.Contains("来自“来源”：消息", log);
            Assert.Contains("来自“来源2”的异常。异常", log);
            Assert.False(Utils.FindAndKillProcessByName(null));
            // A real "sleep" process gives FindAndKillProcessByName something to match by name.
            // WaitForExit then confirms that it ended within 5 seconds.
            Process sleep = Process.Start("sleep", "60");
            Assert.True(Utils.FindAndKillProcessByName("sleep"));
            Assert.True(sleep.WaitForExit(5000));
            // No process matches, so the result is false.
            Assert.False(Utils.FindAndKillProcessByName("no-such-process"));
        }

        [Fact]
        public void 系统信息_非Windows()
        {
            // GetLanIPAddress must return text that parses as an IP address.
            Assert.True(IPAddress.TryParse(Utils.GetLanIPAddress(), out IPAddress ip));
            // Off Windows, the version check must report Unknown.
            Assert.Equal(Utils.WindowsVersion.Unknown, Utils.GetWindowsVersion());
        }
    }
}
