using IxraTor;
using IxraTor.API;
using Newtonsoft.Json;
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
            if (m.Msg == BrowserMessage.WM_COPYDATA)
            {
                string message = BrowserMessage.Read(m.LParam);
                if (message != null)
                {
                    OnResult(message);
                }
            }
            base.WndProc(ref m);
        }

        private static void OnResult(string message)
        {
            if (message.StartsWith("hwnd:"))
            {
                browserHandle = new IntPtr(Convert.ToInt64(message.Substring(5)));
                return;
            }
            if (!message.StartsWith("{"))
            {
                // "Close" (cancelled) and "close:" (window gone) carry no result.
                return;
            }
            ResultsWithStatusCode<JObject> result = JsonConvert.DeserializeObject<ResultsWithStatusCode<JObject>>(message);
            if (result.Status != IxraTor.Enums.StatusCode.SUCCESS || result.Data == null)
            {
                return;
            }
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
