using IxraTor;
using IxraTor.API;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Windows.Forms;
using ZalteLinRevit.CommandClasses;

namespace ZalteLinRevit.UI
{
    /// <summary>
    /// Hidden window that receives the helper browser's WM_COPYDATA results.
    /// </summary>
    public class MessageHandler : Form
    {
        /// <summary>
        /// Process id of the helper started last; 0 when none was started.
        /// </summary>
        public static int browser_pid = 0;

        /// <summary>
        /// The host's data of the command that started the helper; its result acts on that host.
        /// </summary>
        internal static Autodesk.Revit.UI.ExternalCommandData commandData;

        /// <summary>
        /// The helper window's handle, from its "hwnd:" message.
        /// </summary>
        public static IntPtr browserHandle = IntPtr.Zero;

        public MessageHandler()
        {
            CreateHandle();
        }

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
                    Global.TokenId = result.Data.ToObject<Login>().TokenId;
                    break;
                case "SelectProject":
                    Global.SelectedProject = result.Data.ToObject<Project>();
                    Global.AppZoneSessionId = WebAPI.GetZoneSessionId(Global.TokenId, Global.SelectedProject.NavigateURL);
                    break;
                case "OpenFile":
                    CmdOpen.onAfterFileSelection(result.Data.ToObject<ItemDetails>());
                    break;
                case "SaveAs":
                    FileSaveAs saveAs = result.Data.ToObject<FileSaveAs>();
                    CmdSaveAs.onSaveAsResult(saveAs.folderId, saveAs.fileName);
                    break;
                case "Select2DOptions":
                    CmdPublish2D.onSelect2DOptions(result.Data.ToObject<ExtractSheetInput>());
                    break;
            }
        }
    }
}
