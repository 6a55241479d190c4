/*
 * Runs the built example under mono as a child process, as a caller of the library would, and
 * checks its effects: the log file it appends to and the Name=value lines it prints for a new
 * record. RunExample turns that output into a dictionary and ReadLog decodes the log. All tests
 * share one log file on disk, so each one that reads it first deletes or overwrites it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace UpdateCore.Tests
{
    /// <summary>
    /// 以子进程运行示例，如调用方那样使用本库；同在一个类中，故依次执行
    /// </summary>
    public class ExampleTests
    {
        /// <summary>
        /// Four levels up from the test output directory, the folder that holds both example and
        /// stubs.
        /// </summary>
        static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        static readonly string ExampleDir = Path.Combine(Root, "example/bin/Debug/net48");
        static readonly string LogPath = Path.Combine(ExampleDir, "Log/UpdateCore.Example.txt");

        static Dictionary<string, string> RunExample(string message)
        {
            // The message is wrapped in double quotes so that one with spaces arrives as a single
            // argument.
            ProcessStartInfo info = new ProcessStartInfo("mono", "UpdateCore.Example.exe \"" + message + "\"");
            info.WorkingDirectory = ExampleDir;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Dictionary<string, string> record = new Dictionary<string, string>();
            using (Process process = Process.Start(info))
            {
                string line;
                while ((line = process.StandardOutput.ReadLine()) != null)
                {
                    // Splits at the first '=' only, so values containing '=' stay whole; every
                    // output line must contain '=' or pair[1] throws.
                    string[] pair = line.Split(new[] { '=' }, 2);
                    record[pair[0]] = pair[1];
                }
                // Output is read to its end before waiting, so the child never stalls on a full
                // pipe.
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
            return record;
        }

        static string ReadLog()
        {
            // Decoded as GB2312, the encoding the test expects the Chinese labels to be written
            // in.
            return Encoding.GetEncoding("gb2312").GetString(File.ReadAllBytes(LogPath));
        }

        [Fact]
        public void WriteLogAppendsOneBlockPerCall()
        {
            File.Delete(LogPath);
            RunExample("第一条");
            RunExample("second");
            // Blocks are separated by a blank line; RemoveEmptyEntries drops the empty piece after
            // the last block's separator.
            string[] blocks = ReadLog().Split(new[] { Environment.NewLine + Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, blocks.Length);
            Assert.Matches("^时间：.+\r?\n调用模块：UpdateCore.Example, .+\r?\n信息：第一条$", blocks[0]);
            Assert.Matches("^时间：.+\r?\n调用模块：UpdateCore.Example, .+\r?\n信息：second$", blocks[1]);
        }

        [Fact]
        public void WriteLogRollsOverPastTwoMillionBytes()
        {
            // 2,000,001 bytes, one over two million, so the next write should move this file to
            // .bak unchanged and start a log holding only the new block.
            File.WriteAllText(LogPath, new string('x', 2000001));
            RunExample("fresh");
            Assert.Equal(2000001, new FileInfo(LogPath + ".bak").Length);
            Assert.Matches("^时间：.+\r?\n调用模块：.+\r?\n信息：fresh\r?\n\r?\n$", ReadLog());
        }

        [Fact]
        public void NewRecordCollectsThisMachine()
        {
            ProcessStartInfo info = new ProcessStartInfo("python3", Path.Combine(Root, "stubs/ipecho.py"));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Dictionary<string, string> record;
            using (Process standIn = Process.Start(info))
            {
                try
                {
                    // Waits for the script to print ready so the example's lookup doesn't run
                    // before the script is listening.
                    Assert.Equal("ready", standIn.StandardOutput.ReadLine());
                    record = RunExample("record");
                }
                finally
                {
                    // Runs even when an assertion fails, so the script never outlives the test.
                    standIn.Kill();
                    standIn.WaitForExit();
                }
            }
            Assert.Matches(@"^\d+\.\d+\.\d+\.\d+$", record["IpLan"]);
            Assert.Equal("127.0.0.1", record["IpWlan"]);
            // Expects the GetFileSize format, e.g. 15.87 Gb.
            Assert.Matches(@"^\d+\.\d\d Gb$", record["ComputerPhysicalMemory"]);
            Assert.StartsWith("UpdateCore.Example, ", record["ComponentName"]);
            Assert.NotEmpty(record["ComputerName"]);
            Assert.NotEmpty(record["ComputerSystemName"]);
            Assert.NotEmpty(record["ComputerSystemType"]);
        }

        [Fact]
        public void NewRecordLeavesInternetIpEmptyWhenTheServiceIsDown()
        {
            // Runs with no echo script, so the internet lookup fails and IpWlan should be empty.
            Dictionary<string, string> record = RunExample("offline");
            Assert.Equal("", record["IpWlan"]);
        }
    }
}
