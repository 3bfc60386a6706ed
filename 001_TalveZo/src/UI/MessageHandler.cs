using IxraTor;
using IxraTor.API;
using Newtonsoft.Json.Linq;
using System;
using System.Windows.Forms;
using TalveZo.CADCommands;

namespace TalveZo.UI
{
    /// <summary>
    /// Hidden window that receives the helper browser's WM_COPYDATA results and hands each to the
    /// command class written for it; it also owns the add-in's dialogs.
    /// </summary>
    public class MessageHandler : Form
    {
        /// <summary>
        /// The helper window's handle, from its "hwnd:" message.
        /// </summary>
        public static IntPtr browserHandle = IntPtr.Zero;

        public MessageHandler()
        {
            CreateHandle();
        }

        /// <summary>
        /// Sends text to the helper window, in the layout it reads.
        /// </summary>
        public static void sendMessage(string message)
        {
            BrowserMessage.Send(browserHandle, message);
        }

        protected override void WndProc(ref Message m)
        {
            string message = m.Msg == BrowserMessage.WM_COPYDATA ? BrowserMessage.Read(m.LParam) : null;
            ResultsWithStatusCode<JObject> result = message == null ? null : BrowserMessage.ParseResult(message, ref browserHandle);
            if (result != null)
            {
                OnResult(result);
            }
            base.WndProc(ref m);
        }

        private static void OnResult(ResultsWithStatusCode<JObject> result)
        {
            switch (result.Message)
            {
                case "Login":
                    ClsLoginLogout.onLogInSuccess(result.Data.ToObject<Login>().TokenId);
                    break;
                case "SelectProject":
                    ClsSelectProject.onProjectSelection(result.Data.ToObject<Project>());
                    break;
                case "OpenFile":
                    ClsOpenFile.onAfterFileSelection(result.Data.ToObject<ItemDetails>());
                    break;
                case "SaveAs":
                    FileSaveAs saveAs = result.Data.ToObject<FileSaveAs>();
                    ClsSaveAs.onSaveAsResult(saveAs.folderId, saveAs.fileName);
                    break;
            }
        }
    }
}
