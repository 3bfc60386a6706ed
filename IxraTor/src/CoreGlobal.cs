using IxraTor.API;
using System;
using System.IO;

namespace IxraTor
{
    /// <summary>
    /// Global class
    /// </summary>
    public static class CoreGlobal
    {
        /// <summary>
        /// Enable/disable URL show in CEFBrowser
        /// </summary>
        /// <returns></returns>
        public static string IsUrlShow()
        {
            // The value is returned as the text "True" or "False", not as a bool; it defaults to
            // "False".
            return WebAPI.GetConfigOrDefaultValue("ShowMsg", "False");
        }

        /// <summary>
        /// writes log
        /// </summary>
        /// <param name="data"></param>
        public static void WriteLog(string data)
        {
            try
            {
                // Day and month are zero-padded, so 1/11/2024 and 11/1/2024 give different files.
                var fileName = "Log" + DateTime.Now.ToString("ddMMyyyy") + ".txt";
                // The log is written next to the assembly, so that folder needs write access.
                var path = Path.Combine(Common.AssemblyDirectory, fileName);
                if (!File.Exists(path))
                    using (StreamWriter sw = File.CreateText(path))
                    {
                        sw.WriteLine(DateTime.Now.ToString() + " :- " + data + Environment.NewLine);
                    }
                else
                    using (StreamWriter sw = File.AppendText(path))
                    {
                        sw.WriteLine(DateTime.Now.ToString() + " :- " + data + Environment.NewLine);
                    }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// File tracking file
        /// </summary>
        internal static string TrackingFileName = "Track.json";
    }
}
