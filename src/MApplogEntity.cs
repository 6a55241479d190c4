/*
 * Serializable record describing one logged event: user credentials, LAN and internet IP, machine
 * name, memory, operating system, log type, message, component and local time. Only the
 * parameterless constructor collects machine details through SystemInfoHelper and stamps the entry
 * assembly name and current time. The other two constructors set just their arguments, leaving
 * every other property at its default. GetFileSize turns the raw physical-memory byte count into a
 * readable size string.
 */
using System;
using System.Reflection;

namespace UpdateCore
{
    /// <summary>
    /// APP 信息
    /// </summary>
    [Serializable]
    public class MApplogEntity
    {

        #region // 实体变量

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string UserPwd { get; set; }
        /// <summary>
        /// 局域网IPV4
        /// </summary>
        public string IpLan { get; set; }
        /// <summary>
        /// 外网IP
        /// </summary>
        public string IpWlan { get; set; }
        /// <summary>
        /// 计算机名
        /// </summary>
        public string ComputerName { get; set; }
        /// <summary>
        /// 计算机内存信息
        /// </summary>
        public string ComputerPhysicalMemory { get; set; }
        /// <summary>
        /// 操作系统名
        /// </summary>
        public string ComputerSystemName { get; set; }
        /// <summary>
        /// 操作系统版本
        /// </summary>
        public string ComputerSystemType { get; set; }
        /// <summary>
        /// 日志类型
        /// </summary>
        public int LogType { get; set; }
        /// <summary>
        /// 主程序版本
        /// </summary>
        public string MainExeVesion { get; set; }
        /// <summary>
        /// 调用模块
        /// </summary>
        public string ComponentName { get; set; }
        /// <summary>
        /// 日志信息
        /// </summary>
        public string LogMessage { get; set; }
        /// <summary>
        ///备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreatTimeLocal { get; set; }

        /// <summary>
        /// Application.ProductName
        /// </summary>
        public string ProductName { get; set; }

        #endregion

        /// <summary>
        /// Sets only Remark; machine, user and time fields stay null or default.
        /// </summary>
        public MApplogEntity(string remark)
        {
            this.Remark = remark;
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so IP, OS, memory, component and
        /// creation time are never filled here.
        /// </summary>
        public MApplogEntity(string userName, string userPwd, int logType, string logMessage)
        {
            this.UserName = userName;
            this.UserPwd = userPwd;
            this.LogType = logType;
            this.LogMessage = logMessage;
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public MApplogEntity()
        {
            //获取IP地址
            this.IpLan = SystemInfoHelper.GetClientLocalIPv4Address();
            this.IpWlan = SystemInfoHelper.GetClientInternetIpAddress();
            //获取用户名
            this.ComputerName = SystemInfoHelper.GetUserName();
            //获取操作系统
            this.ComputerSystemName = SystemInfoHelper.GetSystemName();
            this.ComputerSystemType = SystemInfoHelper.GetSystemType();
            //获取内存信息
            string physicalSize = SystemInfoHelper.GetTotalPhysicalMemory();
            // The memory figure arrives as a string and is parsed with the current culture;
            // non-numeric text throws FormatException, while null converts to 0 and ends up as "1
            // Kb".
            this.ComputerPhysicalMemory = GetFileSize(Convert.ToDouble(physicalSize));

            //组件名称
            this.ComponentName = Assembly.GetEntryAssembly().FullName;
            //发生时间
            this.CreatTimeLocal = System.DateTime.Now;
        }

        /// <summary>
        /// Uses binary thresholds with strict greater-than: 8589934592 gives "8.00 Gb", 5242880
        /// gives "5.00 Mb", and exactly 1048576 falls through to "1024 Kb".
        /// </summary>
        public static string GetFileSize(double numBytes)
        {
            string rslt;
            if (numBytes > 1073741824)
            {
                rslt = string.Format("{0:0.00} Gb", numBytes / 1073741824);
            }
            else
            {
                if (numBytes > 1048576)
                {
                    rslt = string.Format("{0:0.00} Mb", numBytes / 1048576);
                }
                else
                {
                    rslt = string.Format("{0:0} Kb", numBytes / 1024);
                }
            }
            // Any value that rounds to zero kilobytes is reported as "1 Kb" rather than "0 Kb".
            if (rslt == "0 Kb")
            {
                rslt = "1 Kb";
            }
            return rslt;
        }

    }
}
