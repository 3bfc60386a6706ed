/*
 * A Revit command that saves the active model into the drive folder and uploads it. An unnamed
 * model first asks for a name. SaveModel uploads the model, replacing its earlier drive copy when
 * a tracking record exists, and records the returned id. It then exports an IFC file and a JSON
 * hierarchy, zips them and uploads the zip as location data that refers to the model. It sets the
 * global content ids and opens the sketch editor in Save mode. Upload is the shared streaming
 * upload, also used by CmdPublish2D, and returns null after showing any failure.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IxraTor;
using IxraTor.API;
using IxraTor.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ZalteLinRevit.UI;
using ZalteLinRevit.Utilities;

namespace ZalteLinRevit.CommandClasses
{
    /// <summary>
    /// Saves the model into the drive folder, uploads it with its location data, then opens the
    /// sketch editor for it.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Description("Save")]
    public class CmdSave : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (!MessageHandler.BeginCommand(commandData, ref message))
            {
                return Result.Failed;
            }
            string fileName = Path.GetFileName(commandData.Application.ActiveUIDocument.Document.PathName);
            // A model that was never saved has an empty PathName, so the user is asked for a name
            // instead.
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = RevitUtils.FilenameRequired(fileName, string.Empty, "Enter a name for the model");
            }
            SaveModel(fileName);
            return Result.Succeeded;
        }

        /// <summary>
        /// The Save and Save As steps: local save, upload, tracking record, location data, sketch editor.
        /// </summary>
        internal static void SaveModel(string fileName)
        {
            UIApplication application = MessageHandler.commandData.Application;
            Document document = application.ActiveUIDocument.Document;
            string drive = Common.GetDrive(Global.DType, Global.Version);
            // The name is made valid for the file system before it is joined to the drive folder.
            string path = Path.Combine(drive, Common.GetValidFileName(fileName));
            RevitUtils.SaveRevitFile(application, path);
            RevitUtils.DeleteBackupFiles(new DirectoryInfo(drive), path);

            // An existing tracking record supplies ContentId. Together with OverWrite true, the
            // upload then replaces that drive item, while a first save sends 0. FolderId is null
            // when no folder is selected, leaving the server to choose one.
            DriveFileInfo driveFileInfo = DriveFileInfo.GetFileInfo(Path.GetFileName(path), Global.SelectedProject.ProjectId, Global.SelectedFolderId, Global.FileTrackingPath);
            ItemDetails model = Upload(path, new SaveInfo
            {
                FileName = Path.GetFileName(path),
                Filelocation = DrawingType.Model.ToString(),
                FolderId = Global.SelectedFolderId > 0 ? Global.SelectedFolderId.ToString() : null,
                ContentId = driveFileInfo != null ? driveFileInfo.FileId : 0,
                SessionId = Global.TokenId,
                Project = Global.SelectedProject,
                OverWrite = true
            });
            if (model == null)
            {
                return;
            }
            // The tracking record is rewritten with the id and folder the server returned.
            DriveFileInfo.CreateFileTrackingJson(new DriveFileInfo
            {
                FileId = model.id,
                FileName = model.FileName,
                ProjectId = Global.SelectedProject.ProjectId,
                FolderId = Convert.ToInt64(model.FolderId)
            }, Global.FileTrackingPath);
            // After a first save with no folder selected, the folder the server used becomes the
            // selected one.
            if (Global.SelectedFolderId == 0)
            {
                Global.SelectedFolderId = Convert.ToInt64(model.FolderId);
            }

            // The location data: the IFC and the hierarchy beside the model, zipped.
            string name = Path.GetFileNameWithoutExtension(path);
            // The || short-circuits, so the hierarchy is generated only after the IFC export
            // succeeded.
            if (!RevitUtils.GenerateIFC(application, drive, name) || !RevitUtils.GenerateHierarchy(document, Path.Combine(drive, name + ".json")))
            {
                MessageBox.Show("Unable to create the location data of the model.", "Failed to Upload");
                return;
            }
            string zip = Common.GetZipFiles(new List<string> { Path.Combine(drive, name + ".ifc"), Path.Combine(drive, name + ".json") }, drive);
            // The location zip goes into the model's folder as a new item. RefContentId and
            // IsCreateLocation mark it as location data for the model.
            ItemDetails location = Upload(zip, new SaveInfo
            {
                FileName = name + ".zip",
                Filelocation = DrawingType.Model.ToString(),
                FolderId = model.FolderId.ToString(),
                SessionId = Global.TokenId,
                Project = Global.SelectedProject,
                OverWrite = false,
                RefContentId = model.id,
                IsCreateLocation = true
            });
            // Only the zip is deleted; the IFC and JSON files stay beside the model.
            Common.DeleteFiles(new List<string> { zip });
            if (location == null)
            {
                return;
            }
            MessageBox.Show("File has been successfully uploaded to ZalteLin drive", "File upload");
            // Both ids are set to the uploaded model before the sketch editor starts; CmdPublish2D
            // reads refSelectedContentId later.
            Global.SelectedContentId = model.id;
            Global.refSelectedContentId = model.id;
            Global.ExecuteBrowserProcess(ActionPharse.Save);
        }

        /// <summary>
        /// Uploads the file; shows the failure as ClsSave does and returns null.
        /// </summary>
        internal static ItemDetails Upload(string path, SaveInfo saveInfo)
        {
            string errorMessage;
            ResultsWithStatusCode<ItemDetails> result;
            // FileShare.ReadWrite allows reading a file that Revit still has open.
            using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                result = WebAPI.SaveFile(stream, saveInfo, Global.DType, out errorMessage);
            }
            // A reply without data counts as a failure, like a null reply or a non-success status.
            if (result == null || result.Status != StatusCode.Success || result.Data == null)
            {
                MessageBox.Show("Unable to upload file in ZalteLin drive. Error: " + errorMessage, "Failed to Upload");
                return null;
            }
            return result.Data;
        }
    }
}
