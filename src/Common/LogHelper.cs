/*
 * Writes each log entry as one console line made of the local time to the millisecond, the level
 * in brackets and the message; Info and Error differ only in that level text.
 */
using System;

namespace Com.Common
{
    /// <summary>
    /// 日志帮助类：每条日志一行，带时间和级别，输出到控制台
    /// </summary>
    public static class LogHelper
    {
        public static void Info(string msg)
        {
            Write("INFO", msg);
        }

        public static void Error(string msg)
        {
            Write("ERROR", msg);
        }

        private static void Write(string level, string msg)
        {
            Console.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, msg));
        }
    }
}
