/*
 * Holds the file list of an update manifest and loads it from disk with XmlSerializer; a missing
 * file gives a fresh Config instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace 客户端类库.dormeren.lanremex.com
{
    /// <summary>
    /// 升级配置（update.config），记录最近一次升级的文件清单
    /// </summary>
    public class Config
    {
        /// <summary>
        /// 升级文件清单
        /// </summary>
        public List<UpdateFile> UpdateFileList { get; set; }

        /// <summary>
        /// The list is created here, so the missing-file result of LoadConfig has an empty list
        /// rather than null.
        /// </summary>
        public Config()
        {
            UpdateFileList = new List<UpdateFile>();
        }

        /// <summary>
        /// 读取升级配置，文件不存在时返回空清单
        /// </summary>
        /// <param name="file">update.config 的完整路径</param>
        /// <returns></returns>
        public static Config LoadConfig(string file)
        {
            if (!File.Exists(file))
                return new Config();
            XmlSerializer xs = new XmlSerializer(typeof(Config));
            using (StreamReader sr = new StreamReader(file))
            {
                return (Config)xs.Deserialize(sr);
            }
        }
    }

    /// <summary>
    /// 升级文件：相对路径和大小（字节）
    /// </summary>
    public class UpdateFile
    {
        /// <summary>
        /// Path and Size are plain serialized properties, and Size is a byte count.
        /// </summary>
        public string Path { get; set; }
        public long Size { get; set; }
    }
}
