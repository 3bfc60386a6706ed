/*
 * Holds the add-in's shared static state, such as the login token, the selected project, content
 * and folder ids and the printer names, and launches the hidden CefSharp helper.
 * ExecuteBrowserProcess kills any running helper and passes the message handler's window handle
 * plus action-specific values on the command line. It then records the new process id on
 * MessageHandler.
 */
using Autodesk.Revit.DB;
using IxraTor;
using IxraTor.API;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Enums = IxraTor.Enums;

namespace ZalteLinRevit
{
    public static class Global
    {
        /// <summary>
        /// Win32 values: sending WM_SYSCOMMAND with SC_CLOSE asks a window to close as if its close
        /// box were clicked.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_CLOSE = 0xF060;
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);
        public static string Version = "2024";
        public static Enums.DrawingType DType = Enums.DrawingType.Revit;
        /// <summary>
        /// Evaluated once at type initialization, in declaration order, so Version is already
        /// "2024" here; assigning Version later does not change this path.
        /// </summary>
        public static string FileTrackingPath = Common.GetFileTrackingPath(Enums.DrawingType.Revit, Version);
        public static ZalteLinRevit.UI.MessageHandler messagehandler = new ZalteLinRevit.UI.MessageHandler();
        public static string TokenId = string.Empty;
        public static IxraTor.API.Project SelectedProject = null;
        public static long SelectedContentId = 0;
        public static long refSelectedContentId = 0;
        public static long SelectedFolderId = 0;
        public static string AppZoneSessionId = string.Empty;
        public static bool IsAvailable = false;
        public static string DriverSettingName = "SASettings1";
        public static string DriverName = "ZalteLinPrinter";
        /// <summary>
        /// InitContent, SaveAs, Save and ProjectChange read SelectedProject, so a project must be
        /// selected first or they throw a NullReferenceException. Any other action than the six
        /// handled leaves Arguments unset.
        /// </summary>
        public static void ExecuteBrowserProcess(Enums.ActionPharse action, string fileName = "")
        {
            killBrowserProcesses();
            Process cefBrowser = new Process();
            cefBrowser.StartInfo.FileName = Common.GetCEFBrowserPath;
            if (action == Enums.ActionPharse.Login)
            {
                // The action sent to the helper can differ from the one given: Login sends None,
                // ReLogin and ProjectChange send Login, InitContent sends OpenFile and Save sends
                // Extract_2D.
                cefBrowser.StartInfo.Arguments = string.Format("{0} {1} {2}", messagehandler.Handle.ToString(), Enums.DrawingType.Revit.ToString(), Enums.ActionPharse.None.ToString());
            }
            else if (action == Enums.ActionPharse.ReLogin)
            {
                cefBrowser.StartInfo.Arguments = string.Format("{0} {1} {2} {3}", new object[] { messagehandler.Handle.ToString(), Enums.DrawingType.Revit.ToString(), Enums.ActionPharse.Login.ToString(),TokenId });
            }
            else if (action == Enums.ActionPharse.InitContent)
            {
                cefBrowser.StartInfo.Arguments = string.Format("{0} {1} {2} {3} {4} {5} {6}", new object[] { messagehandler.Handle.ToString(), Enums.DrawingType.Revit.ToString(), Enums.ActionPharse.OpenFile.ToString(), TokenId, SelectedProject.ProjectId, SelectedProject.ProjectUId, SelectedProject.NavigateURL });
            }
            else if (action == Enums.ActionPharse.SaveAs)
            {
                // Values are joined by single spaces, so the helper reads them by position;
                // fileName is the ninth.
                cefBrowser.StartInfo.Arguments = string.Format("{0} {1} {2} {3} {4} {5} {6} {7} {8}", new object[] { messagehandler.Handle.ToString(), Enums.DrawingType.Revit.ToString(), Enums.ActionPharse.SaveAs.ToString(), TokenId, SelectedProject.ProjectId, SelectedProject.ProjectUId, SelectedProject.NavigateURL, Enums.DrawingType.Revit.ToString(), fileName });
            }
            else if (action == Enums.ActionPharse.Save)
            {
                cefBrowser.StartInfo.Arguments = string.Format("{0} {1} {2} {3} {4} {5} {6}", new object[] { messagehandler.Handle.ToString(), Enums.DrawingType.Revit.ToString(), Enums.ActionPharse.Extract_2D.ToString(), TokenId, refSelectedContentId.ToString(), SelectedProject.NavigateURL, SelectedProject.ProjectUId });
            }
            else if (action == Enums.ActionPharse.ProjectChange)
            {
                cefBrowser.StartInfo.Arguments = string.Format("{0} {1} {2} {3} {4} {5}", new object[] { messagehandler.Handle.ToString(), Enums.DrawingType.Revit.ToString(), Enums.ActionPharse.Login.ToString(), TokenId, SelectedProject.ProjectUId,SelectedProject.NavigateURL });
            }
            cefBrowser.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            cefBrowser.Start();
            // Kept so Plugin.OnShutdown can find this helper and close it.
            UI.MessageHandler.browser_pid = cefBrowser.Id;
        }
        /// <summary>
        /// Kills every process named CefSharpApp, not only one started here; the try wraps the
        /// whole loop, so one failing Kill ends it silently.
        /// </summary>
        private static void killBrowserProcesses()
        {
            try
            {
                Process[] processes = Process.GetProcessesByName("CefSharpApp");
                for (int i = 0; i < processes.Length; i++)
                {
                    processes[i].Kill();
                }
            }
            catch { }
        }

    }
}
