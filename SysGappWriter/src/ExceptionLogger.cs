using System;
using System.IO;

namespace Logger
{
    /// <summary>
    /// Appends one line per error, with its time, class, method and text, to a log file. An empty
    /// path means SysGappWriter.log in the application's folder.
    /// </summary>
    public class ExceptionLogger
    {
        private static readonly object s_objLock = new object();
        private readonly string m_strLogPath;

        public ExceptionLogger(string p_strLogPath)
        {
            m_strLogPath = string.IsNullOrEmpty(p_strLogPath) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SysGappWriter.log") : p_strLogPath;
        }

        public void LogError(string p_strClass, string p_strMethod, string p_strText)
        {
            lock (s_objLock)
            {
                File.AppendAllText(m_strLogPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + p_strClass + "->" + p_strMethod + "(): " + p_strText + Environment.NewLine);
            }
        }
    }
}
