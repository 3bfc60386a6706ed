/*
 * A WinForms window that hosts a Chromium browser and exchanges WM_COPYDATA messages with a host
 * process. The constructor stores its handle, announces it to Global.hostHwnd and initializes Cef
 * once. It then builds the browser with boundAsync bound for page script, sets zone cookies when
 * Global holds both ids, and sizes and centers the window by Global.ActionPharse. WndProc takes
 * messages back from the host, and closing the form sends close: and shuts Cef down. The static
 * fields hold one form's handle and browser.
 */
using CefSharp;
using CefSharp.WinForms;
using CefSharpApp.Classes;
using Newtonsoft.Json;
using IxraTor.API;
using IxraTor.Enums;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace CefSharpApp.UI
{
    public class WebBrowser : Form
    {
        /// <summary>
        /// Set in the constructor and sent as wParam with each outgoing message.
        /// </summary>
        public static IntPtr handleValue;
        /// <summary>
        /// Static so that LoadUrl, called from BoundAsyncObject without a form reference, can reach
        /// it. It is set in initializeBrowser, so before that LoadUrl would hit null.
        /// </summary>
        private static ChromiumWebBrowser browser;

        [DllImport("user32.dll")]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        [DllImport("user32.dll")]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);
        /// <summary>
        /// Id given to RegisterHotKey and matched in WndProc against the hot-key message's wParam.
        /// </summary>
        private const int DEVTOOLS_HOTKEY_ID = 1; // CTRL+D

        /// <summary>
        /// Holds the isDevTool config text. Each check compares it with true regardless of case, so
        /// any other text, including the False default, keeps debugging off.
        /// </summary>
        public static String isDevTool = "";

        private System.Windows.Forms.Panel panelBrowser;
        private System.ComponentModel.IContainer components = null;

        public WebBrowser(string url)
        {

            // Reading Handle creates the window handle, so it exists before the hwnd: announcement
            // and before InitializeComponent runs.
            handleValue = this.Handle;
            sendMessage("hwnd:" + this.Handle.ToString(), handleValue);
            // Must be read before initializeBrowser, because InitialiseCefSettings uses it to
            // choose whether to open the debugging port.
            isDevTool = WebAPI.GetConfigOrDefaultValue("isDevTool", "False");
            InitializeComponent();
            initializeBrowser(url);
            RegisterHotKey(this.Handle, DEVTOOLS_HOTKEY_ID, (int)Keymodifier.Control, (int)Keys.D); //CTRL + D          
        }

        void InitialiseCefSettings()
        {
            // Cef can be initialized only once per process, so a later call skips the settings.
            if (!Cef.IsInitialized)
            {
                var settings = new CefSettings()
                {
                    PackLoadingDisabled = false,
                    LogSeverity = LogSeverity.Default,
                    BrowserSubprocessPath = AssemblyDirectory + @"\CefSharp.BrowserSubprocess.exe"
                };

                if (!String.IsNullOrEmpty(isDevTool) && isDevTool.ToLower() == "true")
                {
                    // This is the same port the Ctrl+D handlers open on localhost.
                    settings.RemoteDebuggingPort = 1337;
                }

                //InitializeWithDPISupport
                Cef.EnableHighDPISupport();
                CefSharpSettings.WcfTimeout = TimeSpan.Zero;

                Cef.Initialize(settings);
            }
        }
        private Boolean initializeBrowser(string url)
        {
            InitialiseCefSettings();
            browser = new ChromiumWebBrowser(url);
            browser.Dock = DockStyle.Fill;
            browser.BrowserSettings.Javascript = CefState.Enabled;
            // Legacy binding exposes boundAsync to page script without an explicit bind call.
            // Because isAsync is true, each call returns a promise to the page.
            browser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
            browser.JavascriptObjectRepository.Register("boundAsync", new BoundAsyncObject(), isAsync: true, options: BindingOptions.DefaultBinder);
            browser.BrowserSettings.Javascript = CefState.Enabled;
            browser.BrowserSettings.JavascriptCloseWindows = CefState.Enabled;
            browser.BrowserSettings.WebGl = CefState.Enabled;

            // Only the Extract_2D launch fills both ids, so only that path gets cookies. The
            // existing file cookie for the URL is deleted before the session and project cookies
            // are set.
            if (!String.IsNullOrEmpty(Global.ZoneProjectId) && !String.IsNullOrEmpty(Global.ProjectSessionId))
            {
                ICookieManager cookieManager = CefSharp.Cef.GetGlobalCookieManager();
                cookieManager.DeleteCookies(url, "iqsketch_files");

                Cookie sessionCookie = new Cookie();
                sessionCookie.Name = "NorvoVexCollaboration";
                sessionCookie.Value = "token=" + Global.ProjectSessionId;
                sessionCookie.Path = "/";
                cookieManager.SetCookie(url, sessionCookie);

                Cookie projectCookie = new Cookie();
                projectCookie.Name = "projectId";
                projectCookie.Value = Global.ZoneProjectId;
                projectCookie.Path = "/";
                cookieManager.SetCookie(url, projectCookie);

            }



            panelBrowser.Controls.Add(browser);

            // The size depends on the action chosen in Program. ResizeForm already centers the
            // window, and the next line centers it once more.
            ResizeWindowTo(GetSize());

            ReallyCenterToScreen();
            return true;
        }
        private Size GetSize()
        {

            // Each action takes a share of the primary screen. For example, Login on a 1920×1080
            // screen gives 1920×55×0.01 = 1056 by 1080×80×0.01 = 864 pixels. Actions without a
            // branch get a fixed 1363×918.
            if (Global.ActionPharse == ActionPharse.Login)
            {
                int width = (int)(Screen.PrimaryScreen.Bounds.Width * 55 * (0.01));

                int height = (int)(Screen.PrimaryScreen.Bounds.Height * 80 * (0.01));
                return new Size(width, height);
            }
            else if (Global.ActionPharse == ActionPharse.SelectProject)
            {
                int width = (int)(Screen.PrimaryScreen.Bounds.Width * 80 * (0.01));

                int height = (int)(Screen.PrimaryScreen.Bounds.Height * 80 * (0.01));
                return new Size(width, height);
            }
            else if (Global.ActionPharse == ActionPharse.OpenFile)
            {
                int width = (int)(Screen.PrimaryScreen.Bounds.Width * 90 * (0.01));

                int height = (int)(Screen.PrimaryScreen.Bounds.Height * 90 * (0.01));
                return new Size(width, height);
            }
            else if (Global.ActionPharse == ActionPharse.SaveAs)
            {
                int width = (int)(Screen.PrimaryScreen.Bounds.Width * 40 * (0.01));

                int height = (int)(Screen.PrimaryScreen.Bounds.Height * 53 * (0.01));
                return new Size(width, height);
            }
            else if (Global.ActionPharse == ActionPharse.Extract_2D)
            {
                int width = (int)(Screen.PrimaryScreen.Bounds.Width * 95 * (0.01));

                int height = (int)(Screen.PrimaryScreen.Bounds.Height * 95 * (0.01));
                return new Size(width, height);
            }
            else
            {
                return new Size(1363, 918);
            }

        }
        //LoadUrl

        public static void LoadUrl(string url)
        {

            // Called from BoundAsyncObject.loginSuccess and from WndProc. When isDevTool is true,
            // DevTools opens with every load.
            browser.Load(url);

            if (!string.IsNullOrEmpty(isDevTool) && isDevTool.ToLower() == "true")
            {
                browser.ShowDevTools();
            }
        }

        /// <summary>
        /// Copies the text into a fixed-size Unicode struct in unmanaged memory and sends it to
        /// Global.hostHwnd as WM_COPYDATA, with handleValue as wParam. SendMessage waits for the
        /// host to return, which is why the block can be freed straight afterwards. Text longer
        /// than the field is cut to fit.
        /// </summary>
        public static void sendMessage(string message, IntPtr handleValue)
        {

            CopyDataMessage copyDataMessage = new CopyDataMessage();
            copyDataMessage.Message = message;

            // 4096 two-byte characters give 8192 bytes.
            int copyDataMessageSize = Marshal.SizeOf(copyDataMessage);
            IntPtr pointerStruct = Marshal.AllocHGlobal(copyDataMessageSize);

            // The unmanaged copy is freed in finally.
            try
            {
                // Copies the struct into the unmanaged block.
                Marshal.StructureToPtr(copyDataMessage, pointerStruct, true);

                COPYDATASTRUCT cds;
                cds.dwData = default(IntPtr);
                // The receiver compares cbData with sizeof(CopyDataMessage), so both sides must use the
                // same 4096-character layout.
                cds.cbData = copyDataMessageSize;
                cds.lpData = pointerStruct;

                NativeMethod.SendMessage(Global.hostHwnd, WM_COPYDATA, handleValue, ref cds);
            }
            finally
            {
                Marshal.FreeHGlobal(pointerStruct);
            }
        }

        internal const int WM_COPYDATA = 0x004A;

        [SuppressUnmanagedCodeSecurity]
        internal class NativeMethod
        {
            [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
            public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

            [DllImport("User32.dll", SetLastError = true, CharSet = CharSet.Auto)]
            public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        }

        /// <summary>
        /// Follows the Win32 COPYDATASTRUCT field order: a caller value, a byte count, then a
        /// pointer to the data.
        /// </summary>
        internal struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct CopyDataMessage
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024 * 4)]
            public string Message;
        }
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_COPYDATA)
            {
                COPYDATASTRUCT copyData = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
                // Messages of any other size are ignored here but still go on to base.WndProc.
                if (copyData.cbData == Marshal.SizeOf(typeof(CopyDataMessage)))
                {
                    CopyDataMessage received = (CopyDataMessage)Marshal.PtrToStructure(copyData.lpData, typeof(CopyDataMessage));

                    // The host's SendMessage waits for this method, so the box is shown only when
                    // the ShowMsg setting is true.
                    if (IxraTor.CoreGlobal.IsUrlShow().ToLower() == "true")
                        MessageBox.Show("In Message : " + received.Message);

                    // LogOut closes the window without showing it. Close raises FormClosed, which
                    // sends close: and shuts Cef down.
                    if (received.Message == "LogOut")
                    {
                        Close();
                        return;
                    }
                    else
                    {
                        // Any text containing tokenid in any letter case is treated as Login JSON,
                        // and JSON that does not parse throws here.
                        if (received.Message.ToLower().Contains("tokenid"))
                        {
                            ResultsWithStatusCode<Login> response = JsonConvert.DeserializeObject<ResultsWithStatusCode<Login>>(received.Message);

                            if (response.Status == StatusCode.SUCCESS)
                            {

                                LoadUrl(WebAPI.GetProjectPickerUrl(response.Data.TokenId));
                            }

                        }
                    }

                    // Every accepted message other than LogOut brings the window forward, even one
                    // that carried no token.
                    Visible = true;
                    Activate();
                }
            }
            else if ((m.Msg == 0x0312) && (m.WParam.ToInt32() == DEVTOOLS_HOTKEY_ID))
            {
                // Reached for the hot key registered in the constructor. The page it opens is the
                // debugging port set in InitialiseCefSettings.
                if (!String.IsNullOrEmpty(isDevTool) && isDevTool.ToLower() == "true")
                {
                    Process.Start("http://localhost:1337/");
                }
                else
                {
                    MessageBox.Show("Please add isDevTool key in config true to activate debugger");
                }
            }
            base.WndProc(ref m);
        }
        public void ResizeWindowTo(Size newSize)
        {
            // Runs on the calling (UI) thread, as the form's properties must be set there.
            ResizeForm(newSize);
        }
        private void ResizeForm(Size newSize)
        {
            FindForm().Size = newSize;
            // Centering must follow the size change, because the position is computed from Width
            // and Height.
            ReallyCenterToScreen();
            browser.Size = newSize;
            panelBrowser.Size = newSize;
        }

        private void ReallyCenterToScreen()
        {
            Screen screen = Screen.FromControl(FindForm());
            Rectangle area = screen.WorkingArea;
            // Math.Max keeps the top-left corner inside the working area. For example, a 2000-wide
            // window on a 1920-wide area at X 0 gives (1920-2000)/2 = -40, so X becomes 0.
            FindForm().Location = new Point
            {
                X = Math.Max(area.X, area.X + (area.Width - Width) / 2),
                Y = Math.Max(area.Y, area.Y + (area.Height - Height) / 2)
            };
        }

        private void WebBrowser_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Sent however the form was closed, whether by page script, by LogOut or by the user.
            sendMessage("close:", handleValue);

            // After Cef.Shutdown, Cef cannot be initialized again in this process, so no later
            // browser can be created.
            if (Cef.IsInitialized)
                Cef.Shutdown();
        }

        #region Method
        public static string AssemblyDirectory
        {
            get
            {
                // CodeBase is a URI, so it goes through Uri.LocalPath to become a file path before
                // its directory is taken. The browser subprocess is looked for in that directory.
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                return System.IO.Path.GetDirectoryName(new Uri(codeBase).LocalPath);
            }
        }
        #endregion
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// KeyPreview, set in InitializeComponent, lets the form receive this key event before its
        /// child controls.
        /// </summary>
        private void WebBrowser_KeyDown(object sender, KeyEventArgs e)
        {
            // Like the Ctrl+D hot key, the debugger opens only when isDevTool is true.
            if (e.Control && e.KeyCode == Keys.D && !String.IsNullOrEmpty(isDevTool) && isDevTool.ToLower() == "true")
            {
                Process.Start("http://localhost:1337/");
            }


        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebBrowser));
            this.panelBrowser = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            this.panelBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBrowser.Location = new System.Drawing.Point(0, 0);
            this.panelBrowser.Name = "panelBrowser";
            this.panelBrowser.Size = new System.Drawing.Size(1345, 871);
            this.panelBrowser.TabIndex = 0;
            // 
            // WebBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1345, 871);
            this.Controls.Add(this.panelBrowser);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "WebBrowser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "portal.example™";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WebBrowser_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WebBrowser_KeyDown);
            this.ResumeLayout(false);

        }

    }

}
