// csExWB 的 IfacesEnumsStructsClasses 部分的替身：客服通用到的枚举与文档、浏览器接口
namespace IfacesEnumsStructsClasses
{
    public enum TextSizeWB
    {
        MEDIUM = 2
    }

    public enum DOCHOSTUIDBLCLK
    {
        DEFAULT = 0
    }

    public enum tagREADYSTATE
    {
        /// <summary>
        /// The standard enum also has LOADED = 2 and INTERACTIVE = 3, which this stub leaves
        /// unnamed.
        /// </summary>
        READYSTATE_UNINITIALIZED = 0,
        READYSTATE_LOADING = 1,
        READYSTATE_COMPLETE = 4
    }

    //导航错误码：HTTP 状态码或 WinInet 错误号（其余 HTTP 状态码直接强制转换）
    public enum WinInetErrors
    {
        HTTP_STATUS_CONTINUE = 100,
        ERROR_INTERNET_TIMEOUT = 12002,
        ERROR_INTERNET_INVALID_URL = 12005,
        ERROR_INTERNET_NAME_NOT_RESOLVED = 12007,
        ERROR_INTERNET_CANNOT_CONNECT = 12029
    }

    public interface IHTMLTxtRange
    {
        string text { get; }
    }

    public interface IHTMLSelectionObject
    {
        IHTMLTxtRange createRange();
    }

    public interface IHTMLDocument2
    {
        string title { get; }
        IHTMLSelectionObject selection { get; }
        bool execCommand(string cmdID, bool showUI, object value);
    }

    public interface IWebBrowser2
    {
        object Document { get; }
        void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers);
    }
}
