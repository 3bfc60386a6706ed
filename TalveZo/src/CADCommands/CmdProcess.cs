using IxraTor.API;
using TalveZo.Helper.Ribbon;
using TalveZo.UI;
using IxraTor;
using IxraTor.Enums;
using IxraTor.Static;
using TalveZo.Utilities;
using System;
using System.IO;
using System.Windows.Input;
using Autodesk.AutoCAD.ApplicationServices.Core;
using TalveZo.UI.Errors;

namespace TalveZo.CADCommands
{
    /// <summary>
    /// Opens the drive's sketch viewer for the active drawing, which must already have a tracking
    /// record with a drive file id.
    /// </summary>
    internal class ClsIQSketch
    {
        public static Boolean ExecuteIQSketch()
        {
            // Looks up the tracking record by the active document's file name within the selected
            // project and folder. SelectedProject must be set, or this line throws before any
            // message is shown.
            DriveFileInfo driveFileInfo = DriveFileInfo.GetFileInfo(Path.GetFileName(Application.DocumentManager.MdiActiveDocument.Name), Global.SelectedProject.ProjectId, Global.SelectedFolderId, Common.GetFileTrackingPath(Global.DType, Global.Version));
            if (driveFileInfo != null)
            {
                // A record with FileId 0 or less means the drawing is tracked locally but has no
                // drive file to open.
                if (driveFileInfo.FileId > 0)
                {
                    OpenIQSketch(driveFileInfo.FileId);
                }
                else
                {
                    FrmError frmError = new FrmError(new[] { "File not found", "Unable to find ifc file in drive. Please save the file to drive and try again" });
                    frmError.ShowDialog();
                }

            }
            else
            {
                FrmError frmError = new FrmError(new[] { "File not saved", "This file not saved into drive. Please save first" });
                frmError.ShowDialog();
            }
            return true;
        }

        private static void OpenIQSketch(long contentId)
        {
            // The browser process reads the file id from this global, so it has to be set before
            // ExecuteBrowserProcess is called.
            Global.refSelectedContentId = contentId;
            Global.ExecuteBrowserProcess(ActionPharse.IQSketch, "");
        }
    }

    /// <summary>
    /// Login hands off to the browser process; the outcome comes back through onLogInSuccess or
    /// onLogInFailure.
    /// </summary>
    public class ClsLoginLogout
    {

        public static Boolean ExecuteLogin()
        {
            Login();
            return true;
        }

        public static Boolean ExecuteLogout()
        {
            Logout();
            return true;
        }

        static internal void Login()
        {
            Global.ExecuteBrowserProcess(ActionPharse.Login, "");
        }

        /// <summary>
        /// Stores the session id before updating the ribbon, because later drive calls read
        /// Global.TokenId.
        /// </summary>
        public static void onLogInSuccess(string sessionId)
        {
            Global.TokenId = sessionId;
            SetRibbons.SetAfterLoginRibbon();
        }

        static void onLogInFailure(string reason)
        {
            SetRibbons.SetAfterLogoutRibbon();
        }


        /// <summary>
        /// Clears the session, project and folder before the ribbon update and the "LogOut"
        /// message, so nothing that runs after can reuse the old session.
        /// </summary>
        static internal void Logout()
        {
            Global.TokenId = string.Empty;
            Global.SelectedProject = null;
            Global.SelectedFolderId = 0;
            SetRibbons.SetAfterLogoutRibbon();
            MessageHandler.sendMessage("LogOut");
        }
    }

    class ClsPublish
    {
        /// <summary>
        /// Publishing needs a drive file id for the active drawing. A missing record and a
        /// non-positive id both lead to the same error message.
        /// </summary>
        public static Boolean ExecutePublish()
        {
            DriveFileInfo driveFileInfo = DriveFileInfo.GetFileInfo(Path.GetFileName(Application.DocumentManager.MdiActiveDocument.Name), Global.SelectedProject.ProjectId, Global.SelectedFolderId, Common.GetFileTrackingPath(Global.DType, Global.Version));
            if (driveFileInfo?.FileId > 0)
            {
                FrmPublish frmPublish = new FrmPublish(Application.DocumentManager.MdiActiveDocument);
                frmPublish.ShowDialog();
            }
            else
            {
                FrmError frmError = new FrmError(new[] { "Model not saved", "You must save the model to Zaltelin.com™ Drive before you can publish a model. Please press the Save button in the Zaltelin.com™ plugin" });
                frmError.ShowDialog();
            }

            return true;
        }

    }

    /// <summary>
    /// Uploads the active drawing to the drive, then its thumbnail. The three static fields carry
    /// results between the helper methods: _saveStatus holds the latest outcome,
    /// _uploadedFileContentId the id of the last saved file, and _uploadedThumbnailPath the
    /// temporary bitmap.
    /// </summary>
    public class ClsSave
    {
        static bool _saveStatus = false;
        static long _uploadedFileContentId = -1;
        static string _uploadedThumbnailPath = null;
        public static Boolean ExecuteSave(SaveInfo saveInfo = null, bool isMessageSupress = false)
        {
            // The drawing is saved locally first, under saveInfo.FileName when given, because the
            // upload reads that local file.
            String autocadFileName = saveInfo != null ? AutoCADUtils.SaveFileLocal(saveInfo.FileName) : AutoCADUtils.SaveFileLocal();
            DriveFileInfo driveFileInfo = DriveFileInfo.GetFileInfo(Path.GetFileName(autocadFileName), Global.SelectedProject.ProjectId, Global.SelectedFolderId, Common.GetFileTrackingPath(Global.DType, Global.Version));
            // Content id 0 means the file has no tracking record yet.
            var contentId = driveFileInfo != null ? driveFileInfo.FileId : 0;

            if (saveInfo == null)
            {
                // With no caller-supplied info, the upload overwrites the file under the
                // "Drawings" location, keyed by the id found above.
                saveInfo = new SaveInfo
                {
                    FileName = Path.GetFileName(autocadFileName),
                    Filelocation = "Drawings",
                    ContentId = contentId,
                    SessionId = Global.TokenId,
                    Project = Global.SelectedProject,
                    OverWrite = true
                };
            }

            // FileShare.ReadWrite lets the file be read while the drawing still has it open.
            String errorMsg = SaveFile(File.Open(autocadFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), saveInfo);

            if (!_saveStatus)
            {
                if (!isMessageSupress)
                {
                    FrmError frmError = new FrmError(new[] { "Failed to Upload", "Unable to upload file in ZalteLin drive. Error: "+errorMsg });
                    frmError.ShowDialog();
                }
                return false;
            }

            // _uploadedFileContentId is static and is never reset, so after the first successful
            // save this check always passes.
            if (_uploadedFileContentId != -1) 
            {
                var doc = Application.DocumentManager.MdiActiveDocument;
                System.Drawing.Bitmap thumbnail = doc.Database.ThumbnailBitmap;
                if (thumbnail != null)
                {
                    // The thumbnail is written as a .bmp beside the drawing with the same base
                    // name, for example Plan.dwg becomes Plan.bmp. onAfterUpdateThumbnailResult
                    // deletes it once uploaded.
                    _uploadedThumbnailPath = Path.Combine(Path.GetDirectoryName(doc.Name), Path.GetFileNameWithoutExtension(doc.Name) + ".bmp");
                    thumbnail.Save(_uploadedThumbnailPath);
                    if (File.Exists(_uploadedThumbnailPath))
                    {
                        UpdateThumbnail(File.Open(_uploadedThumbnailPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), _uploadedFileContentId);
                    }
                }
            }

            // UpdateThumbnail also writes _saveStatus, so a failed thumbnail upload suppresses
            // this success message even though the drawing itself was uploaded.
            if (_saveStatus && !isMessageSupress)
            {
                FrmError frmError = new FrmError(new[] { "File upload", "File has been successfully uploaded to ZalteLin drive" });
                frmError.ShowDialog();
            }
            return true;
        }

        /// <summary>
        /// Returns the error text filled in by WebAPI.SaveFile and records success in _saveStatus.
        /// Only status 200 counts as success.
        /// </summary>
        internal static String SaveFile(FileStream fileStream, SaveInfo saveInfo)
        {
            String saveErrorMessage = "";
            ResultsWithStatusCode<ItemDetails> saveResult = WebAPI.SaveFile(fileStream, saveInfo, Global.DType, out saveErrorMessage);
            // A failed request gives no result, which counts as a failed save.
            if (saveResult != null && saveResult.Status == StatusCode.Success)
            {
                _saveStatus = true;
                onAfterSave(saveResult);
            }
            else
            {
                _saveStatus = false;
            }
            return saveErrorMessage;
        }

        private static void onAfterSave(ResultsWithStatusCode<ItemDetails> saveResult)
        {
            if (saveResult.Status == StatusCode.Success && saveResult.Data != null)
            {
                // Writes the tracking record that later lookups by file name depend on, with the
                // id and folder the server returned.
                DriveFileInfo.CreateFileTrackingJson(new DriveFileInfo()
                {
                    FileId = saveResult.Data.id,
                    FileName = saveResult.Data.FileName,
                    ReferenceFileId = Convert.ToInt32(saveResult.Data.RefContentId),
                    ProjectId = Global.SelectedProject.ProjectId,
                    FolderId = Convert.ToInt32(saveResult.Data.FolderId)
                }, Common.GetFileTrackingPath(Global.DType, Global.Version));

                _uploadedFileContentId = saveResult.Data.id;

                // If no folder was chosen, the folder the server stored the file in becomes the
                // selected one, so later lookups search there.
                if (Global.SelectedFolderId == 0)
                    Global.SelectedFolderId = Convert.ToInt32(saveResult.Data.FolderId);

                _saveStatus = true;
            }
            else
            {
                _saveStatus = false;
            }
        }

        internal static void UpdateThumbnail(FileStream stream, long contentId)
        {
            // Uses the project's NavigateURL and ProjectUId, so SelectedProject must still be set
            // at this point.
            ResultsWithStatusCode<bool> uploadedResult = WebAPI.UpdateThumbnail(stream, contentId, Global.TokenId, Global.SelectedProject.NavigateURL, Global.SelectedProject.ProjectUId);
            if (uploadedResult.Status == StatusCode.Success)
            {
                _saveStatus = true;
                onAfterUpdateThumbnailResult(uploadedResult);
            }
            else
            {
                _saveStatus = false;
            }
        }

        private static void onAfterUpdateThumbnailResult(ResultsWithStatusCode<bool> updateStatus)
        {
            // Cleanup runs only after status 200; a failed upload leaves the bitmap on disk.
            if (File.Exists(_uploadedThumbnailPath))
            {
                File.Delete(_uploadedThumbnailPath);
            }
        }
    }
    public class ClsSaveAs
    {
        internal static SaveInfo _saveInfo { get; set; }
        public static Boolean ExecuteSaveAs()
        {
            SaveFileAs();
            return true;
        }
        internal static void SaveFileAs()
        {
            string fileName = Path.GetFileNameWithoutExtension(Application.DocumentManager.MdiActiveDocument.Name);
            Global.ExecuteBrowserProcess(ActionPharse.SaveAs, Common.GetValidFileName(fileName));
        }

        /// <summary>
        /// Called with the browser's folder and name choice. An empty or null folderId selects
        /// folder 0, and the name gains a ".dwg" extension when it lacks one in any letter case,
        /// for example "Plan" becomes "Plan.dwg".
        /// </summary>
        public static void onSaveAsResult(string folderId, string fileName)
        {
            Global.SelectedFolderId = string.IsNullOrEmpty(folderId) ? 0 : Convert.ToInt32(folderId);

            if (!string.Equals(Path.GetExtension(fileName), ".dwg", StringComparison.OrdinalIgnoreCase))
            {
                fileName += ".dwg";
            }

            _saveInfo = new SaveInfo
            {
                SessionId = Global.TokenId,
                FileName = fileName,
                Filelocation = DrawingType.Drawing.ToString(),
                FolderId = Global.SelectedFolderId.ToString(),
                Project = Global.SelectedProject,
                OverWrite = true
            };

            // Falls back to "Drawings" if the enum name turns out empty.
            if (_saveInfo.Filelocation == "")
            {
                _saveInfo.Filelocation = "Drawings";
            }

            ClsSave.ExecuteSave(_saveInfo);
        }
    }
    public class ClsSelectProject
    {
        public static Boolean ExecuteSelectProject()
        {
            SelectProject();
            return true;
        }
        internal static void SelectProject()
        {
            Global.ExecuteBrowserProcess(ActionPharse.SelectProject, "");
        }

        public static void onProjectSelection(Project project)
        {
            Global.SelectedProject = project;
            SetRibbons.SetAfterSelectProjectRibbon();
        }


    }
}

namespace TalveZo.CADCommands
{
    public class CmdConnect : ICommand
    {
        public bool CanExecute(object parameter) { return true; }
        public event EventHandler CanExecuteChanged;
        public void Execute(object parameter)
        {
            ClsLoginLogout.ExecuteLogin();
        }
    }

    public class CmdDisconnect : ICommand
    {
        public bool CanExecute(object parameter) { return true; }
        public event EventHandler CanExecuteChanged;
        public void Execute(object parameter)
        {
            // Buttons are disabled before logout. The logout ribbon update then changes the login
            // and project buttons again, but it does not re-enable anything.
            SetRibbons.DisableEnable(false);
            ClsLoginLogout.ExecuteLogout();
        }
    }

    public class CmdSelectProject : ICommand
    {
        public bool CanExecute(object parameter) { return true; }
        public event EventHandler CanExecuteChanged;
        public void Execute(object parameter)
        {
            ClsSelectProject.ExecuteSelectProject();
        }
    }

    public class CmdOpenFile : ICommand
    {
        public bool CanExecute(object parameter) { return true; }
        public event EventHandler CanExecuteChanged;
        public void Execute(object parameter)
        {
            ClsOpenFile.ExecuteOpenFile();
        }
    }

    public class CmdSaveFile : ICommand
    {
        public bool CanExecute(object parameter) { return true; }
        public event EventHandler CanExecuteChanged;
        public void Execute(object parameter)
        {
            string autocadFileName = Application.DocumentManager.MdiActiveDocument.Name;
            // Save goes straight to the drive only when the tracked drive file sits at this exact
            // local path, compared ignoring case and surrounding spaces. Every other case goes
            // through Save As so the user picks a destination.
            DriveFileInfo driveFileInfo = DriveFileInfo.GetFileInfo(Path.GetFileName(autocadFileName), Global.SelectedProject.ProjectId, Global.SelectedFolderId, Common.GetFileTrackingPath(Global.DType, Global.Version));
            if (driveFileInfo?.FileId > 0)
            {
                if (Path.Combine(Common.GetDrive(Global.DType, Global.Version), driveFileInfo.FileName).ToLower().Trim() == autocadFileName.ToLower().Trim())
                {
                    ClsSave.ExecuteSave();
                }
                else
                {
                    ClsSaveAs.ExecuteSaveAs();
                }
            }
            else
            {
                ClsSaveAs.ExecuteSaveAs();
            }
        }
    }

    public class CmdSaveAs : ICommand
    {
        public bool CanExecute(object parameter) { return true; }
        public event EventHandler CanExecuteChanged;
        public void Execute(object parameter)
        {
            ClsSaveAs.ExecuteSaveAs();
        }
    }

    public class CmdIQSketch : ICommand
    {
        public bool CanExecute(object parameter) { return true; }
        public event EventHandler CanExecuteChanged;
        public void Execute(object parameter)
        {
            ClsIQSketch.ExecuteIQSketch();
        }
    }

    public class CmdPublish : ICommand
    {
        public bool CanExecute(object parameter) { return true; }
        public event EventHandler CanExecuteChanged;
        public void Execute(object parameter)
        {
            ClsPublish.ExecutePublish();
        }
    }

    public class CmdSettings : ICommand
    {
        public bool CanExecute(object parameter) { return true; }
        public event EventHandler CanExecuteChanged;
        public void Execute(object parameter)
        {
            FrmSettings frmSettings = new FrmSettings();
            frmSettings.ShowDialog();
        }
    }

    public class CmdHelp : ICommand
    {
        public bool CanExecute(object parameter) { return true; }
        public event EventHandler CanExecuteChanged;
        public void Execute(object parameter)
        {
            System.Windows.Forms.MessageBox.Show("Not Implemented Yet.");
        }
    }

    public class CmdAbout : ICommand
    {
        public bool CanExecute(object parameter) { return true; }
        public event EventHandler CanExecuteChanged;
        public void Execute(object parameter)
        {
            System.Windows.Forms.MessageBox.Show("Not Implemented Yet.");
        }
    }
}
