using System;
using System.IO;

namespace fenvilin.hugins1.gateway
{
    /// <summary>
    /// Appends timestamped lines to gateway.log in the program's folder; the licence check writes
    /// from a background thread, so writes are serialised.
    /// </summary>
    public static class Logger
    {
        private static readonly object _Lock = new object();
        public static readonly string LogFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gateway.log");

        public static void Log(string message)
        {
            lock (_Lock)
            {
                File.AppendAllText(LogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
            }
        }

        public static void Log(string message, Exception ex)
        {
            Log(message + ": " + ex);
        }
    }
}
