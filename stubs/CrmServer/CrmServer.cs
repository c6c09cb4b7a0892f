// 替身：代替医院的 CRM 网站服务端（页面、/do.ashx）和厂商的服务端（/kftclient/do.ashx），
// 供客服通在本机联调和测试用。用法：mono CrmServer.exe <端口> <数据目录>，只监听 127.0.0.1。
// 数据目录：customers.txt（编号|姓名|电话）、settings.txt（键=值：KehuName、HospitalName）、
// files\（可下载的文件）、records.txt（通话记录，自动追加）。
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace CrmServer
{
    class Program
    {
        static string dataDir;
        static readonly List<string> requestLog = new List<string>();
        //各诊所（KehuName）登记的服务器地址
        static readonly Dictionary<string, List<string>> hosts = new Dictionary<string, List<string>>();

        //菜单页面：路径 → 页面名称
        static readonly Dictionary<string, string> pages = new Dictionary<string, string>
        {
            { "/logout.aspx", "注销用户" }, { "/kehu.aspx", "客户管理" }, { "/kehugroup.aspx", "客户分组管理" },
            { "/kehugenjin.aspx", "客户跟进" }, { "/xiaofei.aspx", "消费记录管理" }, { "/kehuzhaopian.aspx", "客户照片管理" },
            { "/sms.aspx", "短信管理" }, { "/setting.aspx", "系统设置" }, { "/xiangmu.aspx", "项目管理" },
            { "/useradmin.aspx", "系统用户管理" }, { "/roleadmin.aspx", "用户角色管理" }, { "/keshi.aspx", "科室管理" },
            { "/yisheng.aspx", "医生管理" }, { "/records.aspx", "通话记录" }
        };

        static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "8080";
            dataDir = args.Length > 1 ? args[1] : "data";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("CrmServer 已启动：http://127.0.0.1:" + port + "/ 数据目录：" + Path.GetFullPath(dataDir));
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    Handle(ctx);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("出错：" + ex);
                    try { Send(ctx.Response, 500, "text/plain", "服务器错误：" + ex.Message); } catch { }
                }
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            HttpListenerResponse res = ctx.Response;
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + req.HttpMethod + " " + req.RawUrl;
            Console.WriteLine(line);
            requestLog.Add(line);

            string raw = req.RawUrl;
            int q = raw.IndexOf('?');
            NameValueCollection query = HttpUtility.ParseQueryString(q < 0 ? "" : raw.Substring(q + 1), Encoding.UTF8);
            NameValueCollection form = new NameValueCollection();
            if (req.HttpMethod == "POST" && req.HasEntityBody)
            {
                using (StreamReader sr = new StreamReader(req.InputStream, Encoding.UTF8))
                {
                    form = HttpUtility.ParseQueryString(sr.ReadToEnd(), Encoding.UTF8);
                }
            }
            string path = req.Url.AbsolutePath.ToLower();

            if (path == "/do.ashx")
            {
                DoAshx(res, query);
            }
            else if (path == "/kftclient/do.ashx")
            {
                KftClient(res, query);
            }
            else if (path == "/login.aspx")
            {
                // The stub accepts any POST and only shows the submitted fields back; unlike a
                // real login, it checks no user name or password.
                string body = req.HttpMethod == "POST"
                    ? "<h1>登录结果</h1>" + FieldsHtml(form)
                    : "<h1>医院用户登录</h1><form method=\"post\" action=\"/login.aspx\">用户名：<input type=\"text\" name=\"user\" /><br />"
                      + "密码：<input type=\"password\" name=\"password\" /><br /><input type=\"submit\" value=\"登录\" /></form>";
                Send(res, 200, "text/html", Html(req.HttpMethod == "POST" ? "登录结果" : "医院用户登录", ClientInfo(req, form) + body));
            }
            else if (path == "/telview.aspx")
            {
                string[] c = Customers().Find(k => k[0] == query["kehuid"]);
                if (c == null)
                {
                    Send(res, 404, "text/html", Html("客户来电信息", "<p>未找到客户：" + Enc(query["kehuid"]) + "</p>"));
                    return;
                }
                Send(res, 200, "text/html", Html("客户来电信息", "<h1>客户来电信息</h1>" + Table("编号|姓名|电话", new List<string[]> { c })));
            }
            else if (pages.ContainsKey(path))
            {
                string name = pages[path];
                if (path == "/sms.aspx" && query["a"] == "send")
                {
                    name = "发送新短信";
                }
                Send(res, 200, "text/html", Html(name, "<h1>" + name + "</h1>" + ClientInfo(req, form) + PageBody(path, name, form)));
            }
            else
            {
                Send(res, 404, "text/html", Html("404", "<p>页面不存在：" + Enc(req.Url.AbsolutePath) + "</p>"));
            }
        }

        //各菜单页面的内容
        static string PageBody(string path, string name, NameValueCollection form)
        {
            StringBuilder sb = new StringBuilder();
            if (form.Count > 0)
            {
                sb.Append("<h2>收到的表单</h2>" + FieldsHtml(form));
            }
            if (path == "/kehu.aspx")
            {
                sb.Append(Table("编号|姓名|电话", Customers()));
            }
            else if (path == "/kehugroup.aspx")
            {
                sb.Append("<p><a href=\"/kehu.aspx\" target=\"kehuframe\">刷新客户列表</a></p>"
                    + "<iframe name=\"kehuframe\" src=\"/kehu.aspx\" width=\"600\" height=\"300\"></iframe>");
            }
            else if (path == "/xiaofei.aspx")
            {
                string[] files = Directory.Exists(Path.Combine(dataDir, "files")) ? Directory.GetFiles(Path.Combine(dataDir, "files")) : new string[0];
                foreach (string f in files)
                {
                    string fn = Path.GetFileName(f);
                    sb.Append("<p>导出：<a href=\"/do.ashx?action=download&amp;filename=" + Enc(Uri.EscapeDataString(fn)) + "\">" + Enc(fn) + "</a></p>");
                }
            }
            else if (name == "发送新短信")
            {
                sb.Append("<form method=\"post\" action=\"/sms.aspx?a=send\">手机：<input type=\"text\" name=\"mobile\" /><br />"
                    + "内容：<input type=\"text\" name=\"content\" /><br /><input type=\"submit\" value=\"发送\" /></form>");
            }
            else if (path == "/records.aspx")
            {
                sb.Append(Table("时间|秒数|类型|号码|文件", Array.ConvertAll(Lines("records.txt"), l => l.Split('|'))));
            }
            else if (path == "/logout.aspx")
            {
                sb.Append("<p>已注销。<a href=\"/login.aspx\">重新登录</a></p>");
            }
            return sb.ToString();
        }

        // /do.ashx 的各个 action
        static void DoAshx(HttpListenerResponse res, NameValueCollection query)
        {
            string action = (query["action"] ?? "").ToLower();
            switch (action)
            {
                case "callsnotice":
                    string m = query["m"] ?? "";
                    if (query["sn"] != FormsMD5((query["t"] ?? "") + "-<SIGN_SALT>-" + m))
                    {
                        Send(res, 403, "text/plain", "error: sn 校验失败");
                        return;
                    }
                    string[] c = Customers().Find(k => k[2] == m);
                    Send(res, 200, "text/plain", c == null ? "0" : c[0]);
                    return;
                case "recordtoserver":
                    string rec = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "|" + query["totalsec"] + "|" + query["type"] + "|" + query["num"] + "|" + query["filename"];
                    File.AppendAllText(Path.Combine(dataDir, "records.txt"), rec + "\n", new UTF8Encoding(false));
                    Send(res, 200, "text/plain", "ok");
                    return;
                case "download":
                    //只取文件名部分，防止路径穿越（".." 和空名指向目录，File.Exists 为 false）
                    string fn = query["filename"] ?? "";
                    fn = fn.Substring(fn.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
                    string file = Path.Combine(Path.Combine(dataDir, "files"), fn);
                    if (!File.Exists(file))
                    {
                        Send(res, 404, "text/plain", "文件不存在：" + fn);
                        return;
                    }
                    res.AddHeader("Content-Disposition", "attachment; filename=" + Uri.EscapeDataString(fn));
                    Send(res, 200, "application/octet-stream", File.ReadAllBytes(file));
                    return;
                case "getsyskehuname":
                case "gethospitalname":
                    Send(res, 200, "text/plain", Setting(action == "getsyskehuname" ? "KehuName" : "HospitalName"));
                    return;
                case "getlogcontent":
                    Send(res, 200, "text/plain", string.Join("\r\n", requestLog.ToArray()));
                    return;
            }
            Send(res, 404, "text/plain", "未知的 action：" + action);
        }

        // /kftclient/do.ashx：按诊所登记、读取、清空服务器地址
        static void KftClient(HttpListenerResponse res, NameValueCollection query)
        {
            string a = query["a"] ?? "";
            string kh = Des(query["kh"], false);
            string host = a == "send" ? Des(query["host"], false) : "";
            if (kh == null || host == null || query["sn"] != UserMD5(host + "SIGN_SALT_PLACEHOLDER" + kh))
            {
                Send(res, 403, "text/plain", "error: sn 校验失败");
                return;
            }
            List<string> list;
            if (!hosts.TryGetValue(kh, out list))
            {
                hosts[kh] = list = new List<string>();
            }
            if (a == "send" && !list.Contains(host))
            {
                list.Add(host);
            }
            else if (a == "clear")
            {
                list.Clear();
            }
            else if (a != "send" && a != "get")
            {
                Send(res, 404, "text/plain", "未知的 a：" + a);
                return;
            }
            Send(res, 200, "text/plain", a == "get" ? string.Join("|||", list.ConvertAll(h => Des(h, true)).ToArray()) : "ok");
        }

        //数据目录中的文本文件，不存在时为空
        static string[] Lines(string name)
        {
            string file = Path.Combine(dataDir, name);
            return File.Exists(file) ? File.ReadAllLines(file, Encoding.UTF8) : new string[0];
        }

        //客户：每行 编号|姓名|电话
        static List<string[]> Customers()
        {
            return new List<string[]>(Array.ConvertAll(Lines("customers.txt"), l => l.Trim().Split('|'))).FindAll(c => c.Length >= 3);
        }

        //设置：每行 键=值
        static string Setting(string key)
        {
            string line = Array.Find(Lines("settings.txt"), l => l.StartsWith(key + "="));
            return line == null ? "" : line.Substring(key.Length + 1).Trim();
        }

        //同 FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5")：UTF-8 字节的 MD5，大写十六进制
        static string FormsMD5(string str)
        {
            return BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(str))).Replace("-", "");
        }

        //同 Utils.USER_MD5：每字节 ToString("x") 后左补 'a'（Mono 下 Encoding.Default 为 UTF-8）
        static string UserMD5(string str)
        {
            return string.Concat(Array.ConvertAll(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(str)), b => b.ToString("x").PadLeft(2, 'a')));
        }

        //同 Utils.DESEncrypt_SyncClient / DESDecrypt_SyncClient：DES-CBC-PKCS7（DES 的默认模式），UTF-8 文本，Base64；解密失败返回 null
        static string Des(string str, bool encrypt)
        {
            try
            {
                DES des = DES.Create();
                byte[] key = { 1, 2, 3, 4, 5, 6, 7, 8 }, iv = { 8, 7, 6, 5, 4, 3, 2, 1 };
                byte[] data = encrypt ? Encoding.UTF8.GetBytes(str) : Convert.FromBase64String(str);
                data = (encrypt ? des.CreateEncryptor(key, iv) : des.CreateDecryptor(key, iv)).TransformFinalBlock(data, 0, data.Length);
                return encrypt ? Convert.ToBase64String(data) : Encoding.UTF8.GetString(data);
            }
            catch
            {
                return null;
            }
        }

        //页面上显示收到的客户端编号和机器名（请求头或表单字段）
        static string ClientInfo(HttpListenerRequest req, NameValueCollection form)
        {
            string s = "";
            foreach (string key in new string[] { "KFT-Client-Code", "KFT-Client-PCName" })
            {
                string v = req.Headers[key] ?? form[key];
                s += "<p>" + key + "：" + (string.IsNullOrEmpty(v) ? "未收到" : Enc(v)) + "</p>";
            }
            return s;
        }

        //收到的表单字段
        static string FieldsHtml(NameValueCollection form)
        {
            return Table("字段|值", Array.ConvertAll(form.AllKeys, k => new string[] { k, form[k] }));
        }

        static string Table(string heads, IList<string[]> rows)
        {
            StringBuilder sb = new StringBuilder("<table border=\"1\"><tr><th>" + heads.Replace("|", "</th><th>") + "</th></tr>");
            foreach (string[] r in rows)
            {
                sb.Append("<tr><td>" + string.Join("</td><td>", Array.ConvertAll(r, Enc)) + "</td></tr>");
            }
            return sb.Append("</table>").ToString();
        }

        static string Html(string title, string body)
        {
            return "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><title>" + Enc(title)
                + "</title></head><body>" + body + "</body></html>";
        }

        static string Enc(string s)
        {
            return HttpUtility.HtmlEncode(s ?? "");
        }

        static void Send(HttpListenerResponse res, int status, string type, string text)
        {
            Send(res, status, type + "; charset=utf-8", Encoding.UTF8.GetBytes(text));
        }

        static void Send(HttpListenerResponse res, int status, string type, byte[] data)
        {
            res.StatusCode = status;
            res.ContentType = type;
            res.ContentLength64 = data.Length;
            res.OutputStream.Write(data, 0, data.Length);
            res.OutputStream.Close();
        }
    }
}
