using System;
using System.IO;

namespace trayBlueADL2WEB
{
    /// <summary>
    /// Appends the program's messages, each with its date and time, to the log file beside the
    /// program.
    /// </summary>
    public class LogFile
    {
        public static readonly string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "trayBlueADL2WEB.log");

        public void WriteToFile(string message)
        {
            File.AppendAllText(FileName, DateTime.Now.ToString() + " " + message + Environment.NewLine);
        }
    }
}
