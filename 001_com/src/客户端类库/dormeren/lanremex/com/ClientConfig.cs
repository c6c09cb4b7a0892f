/*
 * Reads and writes the client's settings as add elements with key and value attributes under
 * /configuration/appSettings in an XML file in the folder Utils.GetCurrentDirectory returns.
 * GetConfig fills a ClientConfig from every known key in one pass. SetAppSettingsValue updates or
 * appends a single entry and saves the whole document back. Both use GetConfigFilename and the
 * same XPath lookup, so a key written by SetAppSettingsValue is the one GetConfig reads.
 */
using System;
using System.IO;
using System.Xml;

namespace 客户端类库.dormeren.lanremex.com
{
    /// <summary>
    /// 客户端配置（保存在当前目录的 ClientConfig.config 的 appSettings 中）
    /// </summary>
    public class ClientConfig
    {
        public const string ConfigFilename = "ClientConfig.config";

        /// <summary>
        /// CRM服务器地址 http://ip:端口
        /// </summary>
        public string HttpServer { get; set; }
        /// <summary>
        /// 调试模式（写日志）
        /// </summary>
        public bool IsDebug { get; set; }
        /// <summary>
        /// 本地区号
        /// </summary>
        public string DiallingCode { get; set; }
        /// <summary>
        /// IP拨号前缀
        /// </summary>
        public string DiallingIP { get; set; }
        /// <summary>
        /// 外线前缀
        /// </summary>
        public string DiallingPrefix { get; set; }
        /// <summary>
        /// 录音保存天数
        /// </summary>
        public int RecordingSaveDays { get; set; }
        /// <summary>
        /// 客户（诊所）名称
        /// </summary>
        public string KehuName { get; set; }
        /// <summary>
        /// 厂商服务地址
        /// </summary>
        public string ServiceUrl { get; set; }

        /// <summary>
        /// The path is resolved on each call, so it follows whatever Utils.GetCurrentDirectory
        /// returns at that moment.
        /// </summary>
        private static string GetConfigFilename()
        {
            return Path.Combine(Utils.GetCurrentDirectory(), ConfigFilename);
        }

        /// <summary>
        /// 读取客户端配置，配置文件不存在时返回 null
        /// </summary>
        public static ClientConfig GetConfig()
        {
            string filename = GetConfigFilename();
            // A missing file yields null rather than a default-filled object, so callers must
            // check for null before reading any property.
            if (!File.Exists(filename))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            ClientConfig config = new ClientConfig();
            config.HttpServer = GetValue(doc, "HttpServer");
            // Absent keys arrive here as empty strings, and false and 0 are passed to the Utils
            // parsers as their fallback values.
            config.IsDebug = Utils.StrToBool(GetValue(doc, "IsDebug"), false);
            config.DiallingCode = GetValue(doc, "DiallingCode");
            config.DiallingIP = GetValue(doc, "DiallingIP");
            config.DiallingPrefix = GetValue(doc, "DiallingPrefix");
            config.RecordingSaveDays = Utils.StrToInt(GetValue(doc, "RecordingSaveDays"), 0);
            config.KehuName = GetValue(doc, "KehuName");
            config.ServiceUrl = GetValue(doc, "ServiceUrl");
            return config;
        }

        /// <summary>
        /// Returns the value of the add element whose key attribute matches exactly, or an empty
        /// string when there is none, so a missing entry and one with an empty value look the same
        /// to callers.
        /// </summary>
        private static string GetValue(XmlDocument doc, string key)
        {
            XmlElement node = doc.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']") as XmlElement;
            return node == null ? string.Empty : node.GetAttribute("value");
        }

        /// <summary>
        /// 写入一个配置项（没有则添加）
        /// </summary>
        public static void SetAppSettingsValue(string key, string value)
        {
            string filename = GetConfigFilename();
            XmlDocument doc = new XmlDocument();
            if (File.Exists(filename))
            {
                doc.Load(filename);
            }
            else
            {
                // With no file yet, this starts from a minimal skeleton so the appSettings node
                // selected below exists.
                doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings /></configuration>");
            }
            XmlElement node = doc.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']") as XmlElement;
            if (node == null)
            {
                node = doc.CreateElement("add");
                node.SetAttribute("key", key);
                // A new key is appended after any existing entries.
                doc.SelectSingleNode("/configuration/appSettings").AppendChild(node);
            }
            // A null value is stored as an empty string, which GetValue then returns just as it
            // does for a missing key.
            node.SetAttribute("value", value ?? string.Empty);
            // The whole document is written back, so entries loaded from the existing file are
            // kept.
            doc.Save(filename);
        }
    }
}
