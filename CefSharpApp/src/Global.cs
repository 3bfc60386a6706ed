/*
 * Process-wide static state: the host window for messages, the single browser form, zone session
 * values and the current action that sizes the window.
 */
using IxraTor.Enums;
using CefSharpApp.UI;
using System;

namespace CefSharpApp
{
    public static class Global
    {
        public static IntPtr hostHwnd;
        public static WebBrowser webBrowser = null;
        public static string ZoneProjectId = string.Empty;
        public static string ProjectSessionId = string.Empty;

        /// <summary>
        /// Defaults to Login, so a run with no arguments gets the login window size.
        /// </summary>
        public static ActionPharse ActionPharse = ActionPharse.Login;
    }
}
