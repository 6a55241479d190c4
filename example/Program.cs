/*
 * Writes the first command-line argument to the local log, then prints each public property of a
 * new MApplogEntity as a Name=value line.
 */
using System;
using System.Reflection;

namespace UpdateCore.Example
{
    /// <summary>
    /// 示例：写一条本地日志，再输出一条新的APP日志记录
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            LocalLogHelper.WriteLog(args[0]);
            MApplogEntity entity = new MApplogEntity();
            // The Name=value format is what the tests parse, splitting each line at its first '='.
            foreach (PropertyInfo property in typeof(MApplogEntity).GetProperties())
            {
                Console.WriteLine(property.Name + "=" + property.GetValue(entity, null));
            }
        }
    }
}
