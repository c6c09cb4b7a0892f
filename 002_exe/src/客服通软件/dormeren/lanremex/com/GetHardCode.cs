/*
 * Computes a machine identifier on a background thread by joining the physical addresses of all
 * network interfaces and hashing the result with Utils.USER_MD5. HardCode stays empty until that
 * thread finishes, so readers must allow for the empty value. If enumeration or hashing throws,
 * the exception is logged and HardCode keeps its previous value.
 */
using System;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using 客户端类库.dormeren.lanremex.com;

namespace 客服通软件.dormeren.lanremex.com
{
    /// <summary>
    /// 获取本机硬件编码（网卡 MAC 地址的 MD5）
    /// </summary>
    public static class GetHardCode
    {
        /// <summary>
        /// 硬件编码，未计算前为空
        /// </summary>
        public static string HardCode = string.Empty;

        /// <summary>
        /// 在后台线程中计算硬件编码
        /// </summary>
        public static void StartGetHardCode()
        {
            Thread th = new Thread(new ThreadStart(Compute));
            th.IsBackground = true;
            th.Start();
        }

        private static void Compute()
        {
            try
            {
                StringBuilder macs = new StringBuilder();
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    macs.Append(ni.GetPhysicalAddress().ToString());
                }
                HardCode = Utils.USER_MD5(macs.ToString());
            }
            catch (Exception ex)
            {
                Utils.LogException(ex, "GetHardCode.StartGetHardCode");
            }
        }
    }
}
