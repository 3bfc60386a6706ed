/*
 * Runs the browser helper window against the drive fixture and a HostWindow that records every
 * copy-data message. The tests check what the helper sends to its host and how it reacts to
 * messages the host sends. Start repeats the helper's start-up: Global.hostHwnd decides where
 * replies go, and Global.webBrowser is the window that page callbacks act on. Each new Start
 * therefore points the shared BoundAsyncObject at a new window. Messages sent to the window are
 * handled only when Win32.CopyDataSpool.Deliver runs.
 */
using CefSharp.WinForms;
using CefSharpApp;
using CefSharpApp.Classes;
using CefSharpApp.UI;
using IxraTor.API;
using System.Collections.Generic;
using System.Linq;
using Form = System.Windows.Forms.Form;
using Xunit;

namespace Tests
{
    [Collection("drive")]
    public class HelperBrowserTests
    {
        private readonly DriveServerFixture drive;
        public HelperBrowserTests(DriveServerFixture drive) { this.drive = drive; }

        /// <summary>Starts the helper window for a host as Program.Main does.</summary>
        private static WebBrowser Start(HostWindow host, string url)
        {
            Global.hostHwnd = host.Handle;
            Global.webBrowser = new WebBrowser(url);
            Global.webBrowser.Show();
            return Global.webBrowser;
        }

        /// <summary>
        /// The Chromium control sits inside the form's first control; its Address shows which page
        /// the helper navigated to.
        /// </summary>
        private static ChromiumWebBrowser Engine(Form form) => form.Controls[0].Controls.OfType<ChromiumWebBrowser>().Single();

        [Fact]
        public void EachPageActionReachesTheHost()
        {
            var token = drive.SignIn();
            using (var host = new HostWindow())
            {
                var window = Start(host, WebAPI.GetLoginUrl());
                var handle = window.Handle;
                var page = new BoundAsyncObject();
                // loginSuccess sends the token as a Login result and moves the page to the project
                // picker for that token.
                page.loginSuccess(token);
                Assert.Contains("Pages/Projects?sessiontoken=" + token, Engine(window).Address);
                page.selectedProject(1, "P-0001", "Tower", "localhost:44380");
                // The first message gives the helper's own handle; after selectedProject sends its
                // result, close: follows.
                Assert.Equal(new[]
                {
                    "hwnd:" + handle,
                    "{\"status\":200,\"data\":{\"TokenId\":\"" + token + "\"},\"message\":\"Login\"}",
                    "{\"status\":200,\"data\":{\"ProjectId\":1,\"ProjectUId\":\"P-0001\",\"ProjectName\":\"Tower\",\"NavigateURL\":\"localhost:44380\"},\"message\":\"SelectProject\"}",
                    "close:"
                }, host.Texts());

                // A new window is started before each remaining action.
                Start(host, "https://localhost:44380/");
                page.selectedFiles(7, "Plan.dwg", "abc", "Drawing", "dwg", 101, 0);
                Start(host, "https://localhost:44380/");
                page.saveAsProject("101", "Plan2.dwg", true);
                Start(host, "https://localhost:44380/");
                page.selected2DOptions(true, "Sheets", "150");
                Start(host, "https://localhost:44380/");
                page.closeWindow();

                // Skip(2) drops the Login and SelectProject results of the first window, leaving
                // one entry per later action, in call order.
                var results = host.Texts().Where(t => t.StartsWith("{") || t == "Close").Skip(2).ToList();
                Assert.Contains("\"id\":7,\"fileName\":\"Plan.dwg\"", results[0]);
                Assert.EndsWith("\"message\":\"OpenFile\"}", results[0]);
                Assert.Equal("{\"status\":200,\"data\":{\"folderId\":\"101\",\"fileName\":\"Plan2.dwg\"},\"message\":\"SaveAs\"}", results[1]);
                // 2D options are sent as SplitDocument, DrawingFolderId and DrawingFolderName in
                // that order.
                Assert.StartsWith("{\"status\":200,\"data\":{\"SplitDocument\":true,\"DrawingFolderId\":\"150\",\"DrawingFolderName\":\"Sheets\"", results[2]);
                Assert.Equal("Close", results[3]);
            }
        }

        [Fact]
        public void MessagesToTheWindowAndTheirSizeRules()
        {
            var token = drive.SignIn();
            var seen = new List<string>();
            using (var host = new HostWindow())
            using (HostWindow.AnswerDialogs(seen))
            {
                Global.ActionPharse = IxraTor.Enums.ActionPharse.Login;
                var window = Start(host, WebAPI.GetLoginUrl());
                var screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                // While Global.ActionPharse is Login, the window opens at 55% of the primary
                // screen's width and 80% of its height; e.g. 1920x1080 gives 1056x864.
                Assert.Equal(new System.Drawing.Size((int)(screen.Width * 55 * 0.01), (int)(screen.Height * 80 * 0.01)), window.Size);

                // Replies use the fixed 4096-character layout, and longer text is cut.
                WebBrowser.sendMessage(new string('x', 5000), window.Handle);
                host.Texts();
                Assert.Equal(8192, host.Received.Last().Size);
                // The 5000-character text arrives as 4095 characters in the 8192-byte message, one
                // short of the 4096-character layout.
                Assert.Equal(4095, host.Received.Last().Text.Length);

                // A message of another size is ignored; a login result moves to the picker; LogOut closes.
                HostWindow.Send(window.Handle, "LogOut", 100);
                Win32.CopyDataSpool.Deliver();
                Assert.False(window.IsDisposed);
                HostWindow.Send(window.Handle, "{\"status\":200,\"data\":{\"TokenId\":\"" + token + "\"},\"message\":\"Login\"}", 8192);
                Win32.CopyDataSpool.Deliver();
                Assert.Contains("Pages/Projects?sessiontoken=" + token, Engine(window).Address);
                // A key press shows nothing; messages show no box while ShowMsg is False.
                typeof(System.Windows.Forms.Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(window, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.A) });
                // Neither the key press nor the Login message raised a dialog.
                Assert.Empty(seen);
                // At full size LogOut closes the helper, which sends close: to the host as it
                // goes.
                HostWindow.Send(window.Handle, "LogOut", 8192);
                Win32.CopyDataSpool.Deliver();
                Assert.True(window.IsDisposed);
                Assert.Equal("close:", host.Texts().Last());
            }
        }
    }
}
