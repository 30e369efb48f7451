using System;
using System.IO;

namespace CommonClasses
{
    /// <summary>
    /// Appends messages, with date and time, to log.txt in the program's own folder.
    /// </summary>
    public static class Logger
    {
        private static readonly object locker = new object();

        public static void Log(string message)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");
            lock (locker)
            {
                File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
            }
        }
    }
}
