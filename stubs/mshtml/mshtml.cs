// mshtml 互操作程序集的替身：只有 MainForm 查找子框架名时用到的文档、窗口、框架对象（由 csExWB 替身填充）
using System.Collections.Generic;

namespace mshtml
{
    //页面元素
    public interface IHTMLElement
    {
        string tagName { get; }
    }

    //<body>
    public class HTMLBodyClass : IHTMLElement
    {
        public string tagName { get { return "BODY"; } }
    }

    //<iframe name="…" src="…">
    public class HTMLIFrameClass : IHTMLElement
    {
        public string tagName { get { return "IFRAME"; } }
        public string name { get; set; }
        public string src { get; set; }
    }

    //窗口：顶层窗口的 frames 列出页面的子框架，子框架窗口的 frameElement 是它的 <iframe>
    public class HTMLWindow2Class
    {
        public HTMLWindow2Class()
        {
            frames = new FramesCollection();
        }

        public string name { get; set; }
        public HTMLIFrameClass frameElement { get; set; }
        public FramesCollection frames { get; private set; }
    }

    public class FramesCollection : List<HTMLWindow2Class>
    {
        public int length { get { return Count; } }

        public object item(ref object pvarIndex)
        {
            // Only an int index works in this stub, because the cast throws for a frame name,
            // which the real frames collection's item also accepts.
            return this[(int)pvarIndex];
        }
    }

    //文档
    public interface HTMLDocument
    {
        HTMLWindow2Class parentWindow { get; }
        IHTMLElement activeElement { get; }
    }
}
