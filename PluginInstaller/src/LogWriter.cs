using System;
using System.IO;
using System.Reflection;

namespace PluginInstaller
{
    /// <summary>
    /// Writes one entry per call to a log file beside the executable. Any failure, such as a
    /// read-only folder, is swallowed so logging never stops the install.
    /// </summary>
    public static class LogWriter
    {
        public static void WriteLog(string data)
        {
            try
            {
                // Day, month and year are zero-padded, so 5 Mar 2024 gives "05032024" and each date
                // has its own file name.
                string date = DateTime.Now.ToString("ddMMyyyy");
                string path = Path.Combine(AssemblyDirectory, "InstallerLog" + date + ".txt");
                // The first write of a day creates the file with the entry; later writes append.
                if (!File.Exists(path))
                {
                    // Create a file to write to.
                    using (StreamWriter sw = File.CreateText(path))
                    {
                        sw.WriteLine(DateTime.Now.ToString() + " :- " + data + Environment.NewLine);
                    }
                }
                else
                {
                    using (StreamWriter sw = File.AppendText(path))
                    {
                        sw.WriteLine(DateTime.Now.ToString() + " :- " + data + Environment.NewLine);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        public static string AssemblyDirectory
        {
            get
            {
                // CodeBase is a file URI; LocalPath turns it back into a plain path, with escaped
                // characters such as spaces restored.
                var codeBase = new Uri(Assembly.GetExecutingAssembly().CodeBase);
                return Path.GetDirectoryName(codeBase.LocalPath);
            }
        }
    }
}
