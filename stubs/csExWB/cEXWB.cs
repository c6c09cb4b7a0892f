// csExWB 浏览器控件（包装 IE）的替身：自己发 HTTP 请求（同步、共用 Cookie），按 IE 的次序触发事件，
// 把页面平铺显示为只读文本、链接和表单（不是渲染器，不运行脚本）
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using IfacesEnumsStructsClasses;

namespace csExWB
{
    public delegate void BeforeNavigate2EventHandler(object sender, BeforeNavigate2EventArgs e);
    public delegate void NavigateErrorEventHandler(object sender, NavigateErrorEventArgs e);
    public delegate void DocumentCompleteEventHandler(object sender, DocumentCompleteEventArgs e);
    public delegate void ProgressChangeEventHandler(object sender, ProgressChangeEventArgs e);
    public delegate void FileDownloadExEventHandler(object sender, FileDownloadExEventArgs e);
    public delegate void FileDownloadExProgressEventHandler(object sender, FileDownloadExProgressEventArgs e);
    public delegate void FileDownloadExEndEventHandler(object sender, FileDownloadExEndEventArgs e);
    public delegate void FileDownloadExErrorEventHandler(object sender, FileDownloadExErrorEventArgs e);
    public delegate void ScriptErrorEventHandler(object sender, ScriptErrorEventArgs e);
    public delegate void SecurityProblemEventHandler(object sender, SecurityProblemEventArgs e);
    public delegate void ContextMenuEventHandler(object sender, ContextMenuEventArgs e);

    public class BeforeNavigate2EventArgs : EventArgs
    {
        public string url;
        public string headers;
        public object postdata;
        public string targetframename;
        public bool istoplevel;
        public bool Cancel;
    }

    public class NavigateErrorEventArgs : EventArgs
    {
        public string url;
        public WinInetErrors statuscode;
        public bool Cancel;
    }

    public class DocumentCompleteEventArgs : EventArgs
    {
        public string url;
    }

    public class ProgressChangeEventArgs : EventArgs
    {
        public int progress;
        public int progressmax;
    }

    public class FileDownloadExEventArgs : EventArgs
    {
        public string m_URL;
        public string m_RedirectedUrl;
        public bool Cancel;
    }

    public class FileDownloadExProgressEventArgs : EventArgs
    {
    }

    public class FileDownloadExEndEventArgs : EventArgs
    {
    }

    public class FileDownloadExErrorEventArgs : EventArgs
    {
        public string m_URL;
        public string m_ErrorMsg;
    }

    //替身里不会有脚本错误与证书问题，这两个事件从不触发
    public class ScriptErrorEventArgs : EventArgs
    {
        public string url;
        public string errorMessage;
        public int errorCode;
        public int lineNumber;
        public int characterNumber;
        public bool continueScripts;
    }

    public class SecurityProblemEventArgs : EventArgs
    {
        public WinInetErrors problem;
        public bool handled;
        public int retvalue;
    }

    public class ContextMenuEventArgs : EventArgs
    {
    }

    public class cEXWB : UserControl, IWebBrowser2
    {
        //进程内各浏览器共用 Cookie，与 IE 一样
        private static readonly CookieContainer cookies = new CookieContainer();

        private readonly TextBox text = new TextBox();
        private readonly FlowLayoutPanel bar = new FlowLayoutPanel();
        private TextBox focused;
        private Page doc;

        public event BeforeNavigate2EventHandler BeforeNavigate2;
        public event NavigateErrorEventHandler NavigateError;
        public event DocumentCompleteEventHandler DocumentComplete;
        public event ProgressChangeEventHandler ProgressChange;
        public event FileDownloadExEventHandler FileDownloadExStart;
        public event FileDownloadExProgressEventHandler FileDownloadExProgress;
        public event FileDownloadExEndEventHandler FileDownloadExEnd;
        public event FileDownloadExErrorEventHandler FileDownloadExError;
        public event ScriptErrorEventHandler ScriptError;
        public event SecurityProblemEventHandler WBSecurityProblem;
        public event ContextMenuEventHandler WBContextMenu;

        public cEXWB()
        {
            text.Multiline = true;
            text.ReadOnly = true;
            text.HideSelection = false;
            text.BackColor = System.Drawing.SystemColors.Window;
            text.ScrollBars = ScrollBars.Vertical;
            text.Dock = DockStyle.Fill;
            text.Enter += delegate { focused = text; doc.active = -1; };
            text.MouseDown += new MouseEventHandler(text_MouseDown);
            text.ContextMenu = null;
            bar.Dock = DockStyle.Bottom;
            bar.Height = 160;
            bar.AutoScroll = true;
            Controls.Add(text);
            Controls.Add(bar);
            ShowTop("about:blank", string.Empty);
            LocationUrl = "about:blank";
            ReadyState = tagREADYSTATE.READYSTATE_COMPLETE;
        }

        #region 设计器设置的属性（替身只保存）
        public bool Border3DEnabled { get; set; }
        public string DocumentTitle { get; set; }
        public bool DownloadActiveX { get; set; }
        public bool DownloadFrames { get; set; }
        public bool DownloadImages { get; set; }
        public bool DownloadJava { get; set; }
        public bool DownloadScripts { get; set; }
        public bool DownloadSounds { get; set; }
        public bool DownloadVideo { get; set; }
        public string FileDownloadDirectory { get; set; }
        public bool IsLeftMouseClicked { get; set; }
        public object ObjectForScripting { get; set; }
        public bool OffLine { get; set; }
        public bool RegisterAsBrowser { get; set; }
        public bool RegisterAsDropTarget { get; set; }
        public bool RegisterForInternalDragDrop { get; set; }
        public bool ScrollBarsEnabled { get; set; }
        public bool SendSourceOnDocumentCompleteWBEx { get; set; }
        public bool Silent { get; set; }
        public TextSizeWB TextSize { get; set; }
        public bool UseInternalDownloadManager { get; set; }
        public int WBDOCDOWNLOADCTLFLAG { get; set; }
        public DOCHOSTUIDBLCLK WBDOCHOSTUIDBLCLK { get; set; }
        public int WBDOCHOSTUIFLAG { get; set; }
        #endregion

        //直接显示给定的 HTML
        public string DocumentSource
        {
            get { return doc.html; }
            set { ShowTop("about:blank", value ?? string.Empty); }
        }

        public string LocationUrl { get; set; }

        public tagREADYSTATE ReadyState { get; private set; }

        public IWebBrowser2 WebbrowserObject
        {
            get { return this; }
        }

        object IWebBrowser2.Document
        {
            get { return doc; }
        }

        public IHTMLDocument2 GetActiveDocument()
        {
            return doc;
        }

        /// <summary>
        /// The whole navigation runs on the calling thread, so BeforeNavigate2, NavigateError,
        /// DocumentComplete and ProgressChange all fire before Navigate returns, whereas IE's
        /// Navigate returns at once and raises these events later from the message loop.
        /// </summary>
        public void Navigate(string url)
        {
            Go(url, string.Empty, null, string.Empty, -1);
        }

        void IWebBrowser2.Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            string name = TargetFrameName as string ?? string.Empty;
            Go(URL, Headers as string ?? string.Empty, PostData as byte[], name, doc.FindFrame(name));
        }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            text.ContextMenuStrip = ContextMenuStrip;
        }

        //页面文字与表单文本框：右键时取得焦点，弹出控件的右键菜单（Mono 的文本框要去掉自带的菜单）
        private void text_MouseDown(object sender, MouseEventArgs e)
        {
            focused = (TextBox)sender;
            if (e.Button == MouseButtons.Right)
            {
                focused.Focus();
                if (WBContextMenu != null)
                {
                    WBContextMenu(this, new ContextMenuEventArgs());
                }
            }
        }

        //导航：frame 为 -1 时是顶层页面，否则载入当前页面的第 frame 个子框架
        private void Go(string url, string headers, byte[] body, string targetName, int frame)
        {
            Page page = doc;
            BeforeNavigate2EventArgs e = new BeforeNavigate2EventArgs();
            e.url = url;
            e.headers = headers;
            if (body != null)
            {
                byte[] postdata = new byte[body.Length + 1];
                body.CopyTo(postdata, 0);
                e.postdata = postdata;
            }
            e.targetframename = targetName;
            e.istoplevel = frame < 0;
            if (BeforeNavigate2 != null)
            {
                BeforeNavigate2(this, e);
            }
            if (e.Cancel)
            {
                return;
            }
            if (frame < 0)
            {
                // ReadyState only ever moves from READYSTATE_LOADING straight to
                // READYSTATE_COMPLETE, while IE also passes through READYSTATE_LOADED and
                // READYSTATE_INTERACTIVE.
                ReadyState = tagREADYSTATE.READYSTATE_LOADING;
            }
            Request(page, url, headers, body, frame);
            if (frame < 0)
            {
                ReadyState = tagREADYSTATE.READYSTATE_COMPLETE;
            }
            if (!IsDisposed)
            {
                Progress(-1, 0);
            }
        }

        private void Request(Page page, string url, string headers, byte[] body, int frame)
        {
            if (url.StartsWith("about:", StringComparison.OrdinalIgnoreCase))
            {
                Loaded(page, url, string.Empty, frame);
                return;
            }
            HttpWebResponse resp;
            try
            {
                // A file: or ftp: address gives a request that is not an HttpWebRequest, so the
                // cast throws and the navigation ends as ERROR_INTERNET_INVALID_URL, whereas IE
                // opens such addresses.
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.CookieContainer = cookies;
                req.Timeout = 30000;
                foreach (string line in headers.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int i = line.IndexOf(':');
                    if (i <= 0)
                    {
                        continue;
                    }
                    string name = line.Substring(0, i).Trim();
                    if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        req.ContentType = line.Substring(i + 1).Trim();
                    }
                    else
                    {
                        req.Headers[name] = line.Substring(i + 1).Trim();
                    }
                }
                if (body != null)
                {
                    req.Method = "POST";
                    req.ContentLength = body.Length;
                    using (Stream s = req.GetRequestStream())
                    {
                        s.Write(body, 0, body.Length);
                    }
                }
                resp = (HttpWebResponse)req.GetResponse();
            }
            catch (WebException ex)
            {
                resp = ex.Response as HttpWebResponse;
                if (resp == null)
                {
                    WinInetErrors code = WinInetErrors.ERROR_INTERNET_CANNOT_CONNECT;
                    if (ex.Status == WebExceptionStatus.NameResolutionFailure)
                    {
                        code = WinInetErrors.ERROR_INTERNET_NAME_NOT_RESOLVED;
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        code = WinInetErrors.ERROR_INTERNET_TIMEOUT;
                    }
                    Error(page, url, code, frame);
                    return;
                }
            }
            catch (Exception)
            {
                Error(page, url, WinInetErrors.ERROR_INTERNET_INVALID_URL, frame);
                return;
            }
            string html;
            using (resp)
            {
                if ((int)resp.StatusCode >= 400)
                {
                    Error(page, url, (WinInetErrors)(int)resp.StatusCode, frame);
                    return;
                }
                string disposition = resp.Headers["Content-Disposition"];
                // Only a Content-Disposition attachment starts a download here; IE also hands off
                // responses whose content type it cannot display, but in this stub those are read
                // and shown as page text.
                if (disposition != null && disposition.ToLower().Contains("attachment"))
                {
                    Download(url, resp, disposition);
                    return;
                }
                // The body is always decoded as UTF-8, ignoring any charset in the Content-Type
                // header or a meta tag, which IE honours.
                html = Encoding.UTF8.GetString(Read(resp, false));
                url = resp.ResponseUri.ToString();
            }
            Loaded(page, url, html, frame);
        }

        private byte[] Read(HttpWebResponse resp, bool download)
        {
            MemoryStream data = new MemoryStream();
            byte[] buffer = new byte[8192];
            Stream s = resp.GetResponseStream();
            int n;
            while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
            {
                data.Write(buffer, 0, n);
                if (download)
                {
                    if (FileDownloadExProgress != null)
                    {
                        FileDownloadExProgress(this, new FileDownloadExProgressEventArgs());
                    }
                }
                else
                {
                    Progress((int)data.Length, resp.ContentLength > 0 ? (int)resp.ContentLength : (int)data.Length);
                }
            }
            return data.ToArray();
        }

        private void Progress(int progress, int max)
        {
            if (ProgressChange != null)
            {
                ProgressChangeEventArgs e = new ProgressChangeEventArgs();
                e.progress = progress;
                e.progressmax = max;
                ProgressChange(this, e);
            }
        }

        private void Complete(string url)
        {
            if (DocumentComplete != null)
            {
                DocumentCompleteEventArgs e = new DocumentCompleteEventArgs();
                e.url = url;
                DocumentComplete(this, e);
            }
        }

        private void Loaded(Page page, string url, string html, int frame)
        {
            if (frame >= 0)
            {
                if (doc == page && !IsDisposed)
                {
                    ShowFrame(frame, url, html);
                    Complete(url);
                }
                return;
            }
            LocationUrl = url;
            ReadyState = tagREADYSTATE.READYSTATE_COMPLETE;
            ShowTop(url, html);
            Page loaded = doc;
            // The top page's DocumentComplete fires before its frames are fetched, while IE raises
            // DocumentComplete for each frame first and for the top window last.
            Complete(url);
            //再载入有名字的子框架（非顶层导航，不带目标框架名）
            for (int i = 0; i < loaded.parentWindow.frames.Count; i++)
            {
                mshtml.HTMLIFrameClass f = loaded.parentWindow.frames[i].frameElement;
                if (doc == loaded && !IsDisposed && !string.IsNullOrEmpty(f.name) && !string.IsNullOrEmpty(f.src))
                {
                    Go(new Uri(new Uri(url), f.src).ToString(), string.Empty, null, string.Empty, i);
                }
            }
        }

        private void Error(Page page, string url, WinInetErrors code, int frame)
        {
            if (frame < 0)
            {
                LocationUrl = url;
            }
            NavigateErrorEventArgs e = new NavigateErrorEventArgs();
            e.url = url;
            e.statuscode = code;
            if (NavigateError != null)
            {
                NavigateError(this, e);
            }
            if (e.Cancel || doc != page || IsDisposed)
            {
                return;
            }
            // IE shows its own built-in error page; this stub shows a minimal HTML page with the
            // URL and the error code instead.
            string html = "<title>无法显示该网页</title>无法显示该网页：" + WebUtility.HtmlEncode(url) + "<br>错误：" + code;
            if (frame < 0)
            {
                ShowTop(url, html);
            }
            else
            {
                ShowFrame(frame, url, html);
            }
        }

        private void Download(string url, HttpWebResponse resp, string disposition)
        {
            FileDownloadExEventArgs e = new FileDownloadExEventArgs();
            e.m_URL = url;
            e.m_RedirectedUrl = resp.ResponseUri.ToString();
            if (FileDownloadExStart != null)
            {
                FileDownloadExStart(this, e);
            }
            if (!e.Cancel)
            {
                try
                {
                    Match m = Regex.Match(disposition, @"filename\*?\s*=\s*(?:UTF-8'')?""?([^"";]+)", RegexOptions.IgnoreCase);
                    string name = m.Success ? Uri.UnescapeDataString(m.Groups[1].Value.Trim()) : resp.ResponseUri.AbsolutePath;
                    File.WriteAllBytes(Path.Combine(FileDownloadDirectory ?? string.Empty, Path.GetFileName(name)), Read(resp, true));
                }
                catch (Exception er)
                {
                    if (FileDownloadExError != null)
                    {
                        FileDownloadExErrorEventArgs err = new FileDownloadExErrorEventArgs();
                        err.m_URL = url;
                        err.m_ErrorMsg = er.Message;
                        FileDownloadExError(this, err);
                    }
                    return;
                }
            }
            if (FileDownloadExEnd != null)
            {
                FileDownloadExEnd(this, new FileDownloadExEndEventArgs());
            }
        }

        #region 显示页面

        private void ShowTop(string url, string html)
        {
            doc = new Page(this, url, html);
            focused = text;
            while (bar.Controls.Count > 0)
            {
                bar.Controls[0].Dispose();
            }
            AddControls(html, url, -1);
            ShowText();
        }

        private void ShowFrame(int frame, string url, string html)
        {
            doc.frameText[frame] = PlainText(html);
            for (int i = bar.Controls.Count - 1; i >= 0; i--)
            {
                if ((int)bar.Controls[i].Tag == frame)
                {
                    bar.Controls[i].Dispose();
                }
            }
            AddControls(html, url, frame);
            ShowText();
        }

        //页面文字，子框架的文字接在下面
        private void ShowText()
        {
            StringBuilder sb = new StringBuilder(doc.text);
            for (int i = 0; i < doc.frameText.Length; i++)
            {
                if (doc.frameText[i] != null)
                {
                    sb.Append("\r\n\r\n【框架 " + doc.parentWindow.frames[i].frameElement.name + "】\r\n").Append(doc.frameText[i]);
                }
            }
            text.Text = sb.ToString();
            text.Select(0, 0);
        }

        private void Hook(Control c, int frame)
        {
            c.Tag = frame;
            c.Enter += delegate
            {
                doc.active = frame;
                if (c is TextBox)
                {
                    focused = (TextBox)c;
                }
            };
        }

        //链接与表单
        private void AddControls(string html, string url, int frame)
        {
            Uri baseUri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out baseUri))
            {
                return;
            }
            const RegexOptions opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            foreach (Match m in Regex.Matches(html, @"<a\b([^>]*)>(.*?)</a\s*>", opt))
            {
                string href = Attr(m.Groups[1].Value, "href");
                if (string.IsNullOrEmpty(href) || href.StartsWith("#") || href.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string target = new Uri(baseUri, href).ToString();
                //target 是本页的子框架名时载入该框架
                int to = doc.FindFrame(Attr(m.Groups[1].Value, "target") ?? string.Empty);
                LinkLabel link = new LinkLabel();
                link.AutoSize = true;
                link.Text = PlainText(m.Groups[2].Value);
                if (link.Text.Length == 0)
                {
                    link.Text = href;
                }
                link.LinkClicked += delegate { BeginInvoke((MethodInvoker)delegate { Go(target, string.Empty, null, string.Empty, to < 0 ? frame : to); }); };
                Hook(link, frame);
                bar.Controls.Add(link);
            }
            foreach (Match m in Regex.Matches(html, @"<form\b([^>]*)>(.*?)</form\s*>", opt))
            {
                AddForm(m.Groups[1].Value, m.Groups[2].Value, baseUri, frame);
            }
        }

        private void AddForm(string formAttrs, string inner, Uri baseUri, int frame)
        {
            FlowLayoutPanel box = new FlowLayoutPanel();
            box.AutoSize = true;
            box.BorderStyle = BorderStyle.FixedSingle;
            Hook(box, frame);
            bar.Controls.Add(box);
            List<Func<string>> fields = new List<Func<string>>();
            bool hasSubmit = false;
            foreach (Match m in Regex.Matches(inner, @"<(input|textarea)\b([^>]*)>(?:(.*?)</\1\s*>)?", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string tag = m.Groups[1].Value.ToLower();
                string attrs = m.Groups[2].Value;
                string name = Attr(attrs, "name") ?? string.Empty;
                string value = Attr(attrs, "value") ?? string.Empty;
                string type = tag == "input" ? (Attr(attrs, "type") ?? "text").ToLower() : tag;
                if (type == "submit" || type == "image")
                {
                    string pressed = name.Length > 0 ? Pair(name, value) : null;
                    Button b = new Button();
                    b.AutoSize = true;
                    b.Text = value.Length > 0 ? value : "提交";
                    b.Click += delegate { BeginInvoke((MethodInvoker)delegate { Submit(formAttrs, baseUri, fields, pressed, frame); }); };
                    Hook(b, frame);
                    box.Controls.Add(b);
                    hasSubmit = true;
                    continue;
                }
                // Only input and textarea tags become fields, so select lists are never submitted,
                // and checkbox or radio inputs become text boxes that always send their value,
                // whereas a browser sends them only when checked.
                if (name.Length == 0 || type == "button" || type == "reset")
                {
                    continue;
                }
                if (type == "hidden")
                {
                    string pair = Pair(name, value);
                    fields.Add(delegate { return pair; });
                    continue;
                }
                if (tag == "textarea")
                {
                    value = WebUtility.HtmlDecode(m.Groups[3].Value);
                }
                Label label = new Label();
                label.AutoSize = true;
                label.Text = name;
                Hook(label, frame);
                TextBox t = new TextBox();
                t.Text = value;
                t.UseSystemPasswordChar = type == "password";
                t.Multiline = tag == "textarea";
                t.Height = t.Multiline ? 60 : t.Height;
                t.Width = 160;
                t.ContextMenuStrip = ContextMenuStrip;
                t.ContextMenu = null;
                t.MouseDown += new MouseEventHandler(text_MouseDown);
                Hook(t, frame);
                box.Controls.Add(label);
                box.Controls.Add(t);
                fields.Add(delegate { return Pair(name, t.Text); });
            }
            if (!hasSubmit)
            {
                Button b = new Button();
                b.AutoSize = true;
                b.Text = "提交";
                b.Click += delegate { BeginInvoke((MethodInvoker)delegate { Submit(formAttrs, baseUri, fields, null, frame); }); };
                Hook(b, frame);
                box.Controls.Add(b);
            }
        }

        //表单提交：method=post 时是 POST 正文，否则是 GET 查询串
        private void Submit(string formAttrs, Uri baseUri, List<Func<string>> fields, string pressed, int frame)
        {
            List<string> pairs = new List<string>();
            foreach (Func<string> field in fields)
            {
                pairs.Add(field());
            }
            if (pressed != null)
            {
                pairs.Add(pressed);
            }
            string data = string.Join("&", pairs.ToArray());
            string action = Attr(formAttrs, "action");
            Uri target = string.IsNullOrEmpty(action) ? baseUri : new Uri(baseUri, action);
            // The form's enctype is ignored, so a multipart/form-data form is posted URL-encoded,
            // unlike IE.
            if ((Attr(formAttrs, "method") ?? "get").ToLower() == "post")
            {
                Go(target.ToString(), "Content-Type: application/x-www-form-urlencoded\r\n", Encoding.UTF8.GetBytes(data), string.Empty, frame);
            }
            else
            {
                Go(target.GetLeftPart(UriPartial.Path) + "?" + data, string.Empty, null, string.Empty, frame);
            }
        }

        private static string Pair(string name, string value)
        {
            return Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value);
        }

        private static string Attr(string attrs, string name)
        {
            Match m = Regex.Match(attrs, @"(?<![\w-])" + name + @"\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value + m.Groups[2].Value + m.Groups[3].Value) : null;
        }

        //去掉标签、解码实体后的页面文字
        private static string PlainText(string html)
        {
            const RegexOptions opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            string s = Regex.Replace(html, @"<(script|style|head|title|textarea)\b.*?</\1\s*>", string.Empty, opt);
            s = Regex.Replace(s, @"[ \t\r\n]+", " ");
            s = Regex.Replace(s, @"<br\s*/?>|</?(p|div|tr|li|ul|ol|table|form|h\d)\b[^>]*>", "\r\n", opt);
            s = Regex.Replace(s, @"</t[dh]\s*>", " ", opt);
            s = Regex.Replace(s, @"<[^>]*>", string.Empty);
            s = WebUtility.HtmlDecode(s);
            return Regex.Replace(s, @" *\r\n[ \r\n]*", "\r\n").Trim();
        }

        #endregion

        //编辑命令作用于有焦点的文本框：页面文字只读，只能复制；表单文本框可剪切、粘贴、删除
        private bool Exec(string cmd)
        {
            // IE's execCommand supports many more commands, such as SelectAll or Bold; here only
            // copy, cut, paste and delete act, on the focused text box, and showUI and value are
            // ignored.
            TextBox t = focused == null || focused.IsDisposed ? text : focused;
            switch (cmd.ToLower())
            {
                case "copy":
                    if (t.SelectionLength == 0)
                    {
                        return false;
                    }
                    t.Copy();
                    return true;
                case "cut":
                    if (t.ReadOnly || t.SelectionLength == 0)
                    {
                        return false;
                    }
                    t.Cut();
                    return true;
                case "paste":
                    if (t.ReadOnly)
                    {
                        return false;
                    }
                    t.Paste();
                    return true;
                case "delete":
                    if (t.ReadOnly)
                    {
                        return false;
                    }
                    t.SelectedText = string.Empty;
                    return true;
            }
            return false;
        }

        //页面文档：既是 mshtml.HTMLDocument 也是 IHTMLDocument2
        private class Page : mshtml.HTMLDocument, IHTMLDocument2, IHTMLSelectionObject, IHTMLTxtRange
        {
            private readonly cEXWB owner;
            private readonly mshtml.HTMLBodyClass body = new mshtml.HTMLBodyClass();
            public readonly string html;
            public readonly string text;
            public readonly string[] frameText;
            public int active = -1;

            public Page(cEXWB owner, string url, string html)
            {
                this.owner = owner;
                this.html = html;
                Match m = Regex.Match(html, @"<title[^>]*>(.*?)</title\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                title = m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value).Trim() : string.Empty;
                text = PlainText(html);
                parentWindow = new mshtml.HTMLWindow2Class();
                foreach (Match f in Regex.Matches(html, @"<iframe\b([^>]*)>", RegexOptions.IgnoreCase))
                {
                    mshtml.HTMLWindow2Class w = new mshtml.HTMLWindow2Class();
                    w.frameElement = new mshtml.HTMLIFrameClass();
                    w.name = w.frameElement.name = Attr(f.Groups[1].Value, "name") ?? string.Empty;
                    w.frameElement.src = Attr(f.Groups[1].Value, "src") ?? string.Empty;
                    parentWindow.frames.Add(w);
                }
                frameText = new string[parentWindow.frames.Count];
            }

            public string title { get; private set; }
            public mshtml.HTMLWindow2Class parentWindow { get; private set; }

            //焦点在某个子框架里时是它的 <iframe>，否则是 <body>
            public mshtml.IHTMLElement activeElement
            {
                // In IE activeElement is the element that actually has focus, such as a form
                // input; here it is only ever a frame's iframe or the body.
                get { return active >= 0 ? (mshtml.IHTMLElement)parentWindow.frames[active].frameElement : body; }
            }

            public IHTMLSelectionObject selection
            {
                get { return this; }
            }

            public IHTMLTxtRange createRange()
            {
                return this;
            }

            string IHTMLTxtRange.text
            {
                get { return owner.focused == null || owner.focused.IsDisposed ? owner.text.SelectedText : owner.focused.SelectedText; }
            }

            public bool execCommand(string cmdID, bool showUI, object value)
            {
                return owner.Exec(cmdID);
            }

            public int FindFrame(string name)
            {
                for (int i = 0; i < parentWindow.frames.Count; i++)
                {
                    if (name.Length > 0 && name.Equals(parentWindow.frames[i].frameElement.name, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
                return -1;
            }
        }
    }
}
