using IxraTor;
using IxraTor.API;
using Newtonsoft.Json.Linq;
using ZalteLinRevit.CommandClasses;

namespace ZalteLinRevit.UI
{
    /// <summary>
    /// Hidden window that receives the helper browser's WM_COPYDATA results.
    /// </summary>
    public class MessageHandler : BrowserMessageWindow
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
        /// Keeps the command's host data for its result; false, with the message, when no project
        /// is selected yet.
        /// </summary>
        internal static bool BeginCommand(Autodesk.Revit.UI.ExternalCommandData data, ref string message)
        {
            if (Global.SelectedProject == null)
            {
                message = "Please log in and select a project first.";
                return false;
            }
            commandData = data;
            return true;
        }

        protected override void OnResult(ResultsWithStatusCode<JObject> result)
        {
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
