// 替身：PDSA 加密库（PDSACryptographyCS）的简单实现，只含本项目调用的成员，基于 System.Security.Cryptography。
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PDSACryptographyCS
{
    /// <summary>
    /// 对称加密
    /// </summary>
    public class PDSASymmetric
    {
        public enum PDSAEncryptionType
        {
            DES_CBC_PKCS7
        }

        private SymmetricAlgorithm algorithm;

        /// <summary>
        /// The encryption type is ignored here: DES with CBC and PKCS7 is always built, matching
        /// the enum's only member.
        /// </summary>
        public PDSASymmetric(PDSAEncryptionType encryptionType)
        {
            algorithm = DES.Create();
            algorithm.Mode = CipherMode.CBC;
            algorithm.Padding = PaddingMode.PKCS7;
        }

        /// <summary>
        /// 密钥
        /// </summary>
        public byte[] key
        {
            get { return algorithm.Key; }
            set { algorithm.Key = value; }
        }

        /// <summary>
        /// 初始化向量
        /// </summary>
        public byte[] IV
        {
            get { return algorithm.IV; }
            set { algorithm.IV = value; }
        }

        /// <summary>
        /// 加密：UTF-8 明文 → Base64 密文
        /// </summary>
        public string Encrypt(string value)
        {
            byte[] data = Encoding.UTF8.GetBytes(value);
            return Convert.ToBase64String(Transform(data, algorithm.CreateEncryptor()));
        }

        /// <summary>
        /// 解密：Base64 密文 → UTF-8 明文
        /// </summary>
        public string Decrypt(string value)
        {
            byte[] data = Convert.FromBase64String(value);
            return Encoding.UTF8.GetString(Transform(data, algorithm.CreateDecryptor()));
        }

        private static byte[] Transform(byte[] data, ICryptoTransform transform)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                {
                    cs.Write(data, 0, data.Length);
                    cs.FlushFinalBlock();
                }
                return ms.ToArray();
            }
        }
    }
}
