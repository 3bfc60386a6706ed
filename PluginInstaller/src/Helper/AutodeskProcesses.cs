/*
 * Reports whether a process named acad, Revit or Roamer is running, checking in that order and
 * returning true at the first match.
 */
using System.Diagnostics;

namespace PluginInstaller.Helper
{
    public class AutodeskProcesses
    {

        public static bool check_process()
        {
            // check for autocad
            if (Process.GetProcessesByName("acad").Length > 0)
                return true;
            if (Process.GetProcessesByName("Revit").Length > 0)
                return true;
            if (Process.GetProcessesByName("Roamer").Length > 0)
                return true;
            return false;
        }
    }
}
