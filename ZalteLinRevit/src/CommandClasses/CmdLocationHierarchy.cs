/*
 * A Revit command that opens the location hierarchy window for the active model. It looks up the
 * model's tracking record by file name and project, with folder 0. If a record exists, it fetches
 * a new zone session id and asks the server whether a hierarchy is stored for that file id, and
 * only then downloads it. The window always opens with the model's levels and rooms, and it gets a
 * null hierarchy when none was found.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IxraTor;
using IxraTor.API;
using IxraTor.Classes;
using System.ComponentModel;
using System.IO;
using ZalteLinRevit.UI;
using ZalteLinRevit.Utilities;

namespace ZalteLinRevit.CommandClasses
{
    /// <summary>
    /// Shows the model's levels, rooms and areas against the location hierarchy stored for its
    /// drive file.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Description("Location Hierarchy")]
    public class CmdLocationHierarchy : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (!MessageHandler.BeginCommand(commandData, ref message))
            {
                return Result.Failed;
            }
            Document document = commandData.Application.ActiveUIDocument.Document;
            Hierarchy hierarchy = null;
            DriveFileInfo driveFileInfo = DriveFileInfo.GetFileInfo(Path.GetFileName(document.PathName), Global.SelectedProject.ProjectId, 0, Global.FileTrackingPath);
            if (driveFileInfo != null)
            {
                string navigateUrl = Global.SelectedProject.NavigateURL;
                // The zone session id is fetched again on every run and stored globally, replacing
                // any earlier value.
                Global.AppZoneSessionId = WebAPI.GetZoneSessionId(Global.TokenId, navigateUrl);
                if (WebAPI.IsHierarchyAvailable(navigateUrl, Global.TokenId, driveFileInfo.FileId.ToString(), Global.AppZoneSessionId))
                {
                    hierarchy = WebAPI.GetHierarchy(navigateUrl, Global.TokenId, driveFileInfo.FileId.ToString(), Global.AppZoneSessionId).Values;
                }
            }
            // The dialog is modal, and the command reports success whether or not a hierarchy was
            // found.
            new FrmLocationHierarchy(RevitUtils.GetLevelsAndRoom(document), hierarchy).ShowDialog();
            return Result.Succeeded;
        }
    }
}
