/*
 * A Revit command that starts the helper's file browser in its content mode. The chosen item is
 * handled in onAfterFileSelection. That method accepts only .rvt files, refuses a model already
 * open from the drive folder, asks the server for a download link and saves the file into the
 * drive folder. It then opens and activates the downloaded model in Revit.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IxraTor;
using IxraTor.API;
using IxraTor.Enums;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ZalteLinRevit.UI;
using ZalteLinRevit.Utilities;

namespace ZalteLinRevit.CommandClasses
{
    /// <summary>
    /// Opens a model from the drive: the helper's file browser, then the download into the drive
    /// folder unless that model is open already.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Description("Open")]
    public class CmdOpen : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (!MessageHandler.BeginCommand(commandData, ref message))
            {
                return Result.Failed;
            }
            // Execute only launches the browser; the file is opened later by onAfterFileSelection.
            Global.ExecuteBrowserProcess(ActionPharse.InitContent);
            return Result.Succeeded;
        }

        /// <summary>
        /// Reads the Revit application from MessageHandler.commandData, not from an argument, so
        /// that must be set before this runs.
        /// </summary>
        internal static void onAfterFileSelection(ItemDetails itemDetails)
        {
            // The extension check is exact and case-sensitive, so ".RVT" is rejected.
            if (itemDetails.FileType != ".rvt")
            {
                MessageBox.Show("Selected file is not supported in Revit. Please try again.", "File not supported");
                return;
            }
            string drive = Common.GetDrive(Global.DType, Global.Version);
            // The open check runs before any download, so an open model is never overwritten on
            // disk.
            if (RevitUtils.IsFileAlreadyOpen(MessageHandler.commandData, itemDetails.FileName, drive))
            {
                MessageBox.Show("Selected file already opened in current session. Please select another file.", "File already open");
                return;
            }
            DownloadDetails downloadDetails = WebAPI.DownloadFile(itemDetails.id, Global.TokenId, Global.SelectedProject.ProjectUId);
            if (downloadDetails == null)
            {
                MessageBox.Show("Unable to download/open the selected file. Please try again.", "Open");
                return;
            }
            // The file lands in the drive folder under the item's own file name.
            // WebClient.DownloadFile replaces any file already there.
            string path = Path.Combine(drive, Path.GetFileName(itemDetails.FileName));
            using (var client = new System.Net.WebClient())
            {
                client.DownloadFile(downloadDetails.DownloadUrl, path);
            }
            MessageHandler.commandData.Application.OpenAndActivateDocument(path);
        }
    }
}
