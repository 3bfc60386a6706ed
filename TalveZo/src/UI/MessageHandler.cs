using IxraTor;
using IxraTor.API;
using Newtonsoft.Json.Linq;
using TalveZo.CADCommands;

namespace TalveZo.UI
{
    /// <summary>
    /// Hidden window that receives the helper browser's WM_COPYDATA results and hands each to the
    /// command class written for it; it also owns the add-in's dialogs.
    /// </summary>
    public class MessageHandler : BrowserMessageWindow
    {
        protected override void OnResult(ResultsWithStatusCode<JObject> result)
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
