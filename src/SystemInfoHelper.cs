/*
 * Gathers facts about this machine: the LAN and internet IPv4 addresses, the user name, the OS
 * name and version, and total physical memory in bytes. Each method is static and stands alone,
 * reading fresh values on every call, so they can be called in any order.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using Microsoft.VisualBasic.Devices;

namespace UpdateCore
{
    /// <summary>
    /// 系统信息帮助类
    /// </summary>
    public class SystemInfoHelper
    {
        /// <summary>
        /// 获取本机局域网IPV4地址
        /// </summary>
        /// <returns></returns>
        public static string GetClientLocalIPv4Address()
        {
            // Takes the first IPv4 entry in the host's own DNS address list; IPv6 entries are
            // skipped, and a host with no IPv4 address gets an empty string.
            foreach (IPAddress address in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    return address.ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取外网IP地址：访问配置项 InternetIpUrl 指向的IP回显服务，无法访问时返回空字符串
        /// </summary>
        /// <returns></returns>
        public static string GetClientInternetIpAddress()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    // The echo reply is trimmed so a trailing newline doesn't end up in the
                    // address; only WebException is caught below, so other failures reach the
                    // caller.
                    return client.DownloadString(ConfigurationManager.AppSettings["InternetIpUrl"]).Trim();
                }
            }
            catch (WebException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取当前用户名
        /// </summary>
        /// <returns></returns>
        public static string GetUserName()
        {
            return Environment.UserName;
        }

        /// <summary>
        /// 获取操作系统名
        /// </summary>
        /// <returns></returns>
        public static string GetSystemName()
        {
            return new ComputerInfo().OSFullName;
        }

        /// <summary>
        /// 获取操作系统版本
        /// </summary>
        /// <returns></returns>
        public static string GetSystemType()
        {
            return new ComputerInfo().OSVersion;
        }

        /// <summary>
        /// 获取物理内存总量（字节数）
        /// </summary>
        /// <returns></returns>
        public static string GetTotalPhysicalMemory()
        {
            // The raw byte count as a decimal string with no unit, e.g. 17179869184 for 16 GiB.
            return new ComputerInfo().TotalPhysicalMemory.ToString();
        }
    }
}
