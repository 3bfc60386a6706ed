using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ZalteLinRevit
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class Plugin : IExternalApplication
    {
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_CLOSE = 0xF060;
        internal static UIControlledApplication _application { get; set; }
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        #region Startup
        public Result OnStartup(UIControlledApplication application)
        {
            _application = application;
            Utilities.PluginInitialize.StartApp(application);
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", @"AutoDeskPlugin.dll.config");
            return Result.Succeeded;
        }
        #endregion

        public Result OnShutdown(UIControlledApplication application)
        {
            _application = null;
            // Zero means no helper browser was started in this session.
            if (UI.MessageHandler.browser_pid != 0)
            {
                Process[] processes = Process.GetProcesses();
                foreach (Process process in processes)
                {
                    if (process.Id == UI.MessageHandler.browser_pid)
                    {
                        // Asks the helper's window (from its "hwnd:" message, as a helper started
                        // hidden has no main window handle) to close, letting it shut down by
                        // itself, and stops at the first process with the recorded id.
                        SendMessage(UI.MessageHandler.browserHandle,WM_SYSCOMMAND, SC_CLOSE, 0);
                        break;
                    }
                }
            }
            return Result.Succeeded;
        }
    }
}
