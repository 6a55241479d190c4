/*
 * Appends timestamped entries to a text log in a "Log" folder beside the executable, named after
 * the product. Each call creates the folder if needed, rolls the file over once it passes
 * 2,000,000 bytes, then writes the time, the entry assembly's full name with its hash code, and
 * the message, ending with a blank line.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Reflection;


namespace UpdateCore
{
    /// <summary>
    /// 本地日志帮助类
    /// </summary>
    public class LocalLogHelper
    {
        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="logstring"></param>
        public static void WriteLog(string logstring)
        {
            // Locking on the type object serializes every writer in this process, so rotation and
            // appending never interleave between threads.
            lock (typeof(LocalLogHelper))
            {
                //本地写一份日志
                string folder = Path.Combine(Application.StartupPath, "Log");
                if (!Directory.Exists(folder))//不存在文件夹，则创建文件夹
                {
                    Directory.CreateDirectory(folder);
                }
                string path = Path.Combine(folder, Application.ProductName + ".txt");
                if (File.Exists(path) && new FileInfo(path).Length > 2000000)//当日志文件超过2M时，先进行文件备份，再删除该日志文件
                {
                    // The copy overwrites any earlier .bak, so only one backup generation is kept
                    // and the next append starts a fresh file.
                    File.Copy(path, path + ".bak", true);
                    File.Delete(path);
                }

                StreamWriter writer = null;
                try
                {
                    // true opens in append mode; entries are GB2312-encoded, so readers must
                    // decode the file with that encoding.
                    writer = new StreamWriter(path, true, Encoding.GetEncoding("gb2312"));
                    DateTime now = DateTime.Now;
                    writer.WriteLine("时间：" + now.ToString("G"));
                    string assemblyName = Assembly.GetEntryAssembly().FullName;
                    int hashCode = Assembly.GetEntryAssembly().GetHashCode();
                    writer.WriteLine("调用模块：" + assemblyName + hashCode);
                    writer.WriteLine("信息：" + logstring);
                    writer.WriteLine();
                }
                finally
                {
                    // Closing in finally releases the file even when a write throws; the exception
                    // still propagates to the caller.
                    if (writer != null)
                    {
                        writer.Close();
                    }
                }
            }
        }
    }
}
