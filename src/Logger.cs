namespace TorteBex.Logging
{
    using System;
    using System.IO;

    // The log of the add-in: each line, with its date and time, is appended to TorteBex.log in the add-in's folder.
    public sealed class Logger
    {
        private static readonly Logger instance = new Logger();
        private readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TorteBex.log");

        public static Logger Instance
        {
            get { return instance; }
        }

        public void WriteLine(string message)
        {
            lock (this)
            {
                File.AppendAllText(this.path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
            }
        }
    }
}
