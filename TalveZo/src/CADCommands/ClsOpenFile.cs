using TalveZo.Helper.Ribbon;
using TalveZo.UI;
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using IxraTor.API;
using IxraTor.Static;
using IxraTor;
using IxraTor.Enums;
using TalveZo.UI.Errors;
using TalveZo.Utilities;
using AutoCADApp = Autodesk.AutoCAD.ApplicationServices.Core;

namespace TalveZo.CADCommands
{
    /// <summary>
    /// Handles the drive's file selection: asks before overwriting an existing local copy, refuses
    /// a drawing that is already open, and downloads only .dwg or, after confirmation, .ifc files.
    /// </summary>
    public class ClsOpenFile
    {
        static string _filename { get; set; }
        static ItemDetails selectedItemDetails { get; set; }

        public static Boolean ExecuteOpenFile()
        {
            SelectFile();
            return true;
        }
        internal static void SelectFile()
        {
            Global.ExecuteBrowserProcess(ActionPharse.SelectFile, "");
        }

        /// <summary>
        /// Called back from the browser process. A null selection does nothing. The chosen name is
        /// stored in _filename, because the download callback later builds its local path from it.
        /// </summary>
        public static void onAfterFileSelection(ItemDetails itemDetails)
        {
            if (itemDetails != null)
            {
                selectedItemDetails = itemDetails;
                // The tracking lookup is keyed by file name, project and folder id, so a record
                // exists only if this drive item was downloaded or saved before.
                DriveFileInfo driveFileInfo = DriveFileInfo.GetFileInfo(itemDetails.FileName, Global.SelectedProject.ProjectId, Convert.ToInt64(itemDetails.FolderId), Common.GetFileTrackingPath(Global.DType, Global.Version));
                _filename = itemDetails.FileName;

                if (driveFileInfo != null)
                {
                    if (AutoCADUtils.IsFileAlreadyOpen(AutoCADApp.Application.DocumentManager, driveFileInfo.FileName))
                    {
                        FrmError frmError = new FrmError(new[] { "File already open", "Selected file already opened in current session. Please select another file." });
                        frmError.ShowDialog(Global.messagehandler);
                        return;

                    }
                    else
                    {
                        FrmYesNo frmYes = new FrmYesNo(new[] { "File already exists", "File selected downloaded already. Would you like to Overwrite? Click 'Yes' to open or 'No' to exit" });
                        frmYes.ShowDialog(Global.messagehandler);

                        // _status is true only when the user chose Yes; otherwise the existing
                        // local copy is kept untouched.
                        if (frmYes._status)
                        {
                            DownloadFile(itemDetails.id);
                        }
                    }
                }
                else
                {
                    if (itemDetails.FileType == ".dwg")
                    {
                        DownloadFile(itemDetails.id);
                    }
                    else
                    {
                        if (itemDetails.FileType == ".ifc")
                        {
                            FrmYesNo frmYes = new FrmYesNo(new[] { "File selected is not a Revit file. Would you like to", "open anyway?", "Click 'Yes' to open or 'No' to exit" });
                            frmYes.ShowDialog(Global.messagehandler);
                            if (frmYes._status)
                            {
                                DownloadFile(itemDetails.id);
                            }
                        }
                        else
                        {
                            FrmError frmError = new FrmError(new[] { "File not supported", "Selected file is not supported in Revit. Please try again." });
                            frmError.ShowDialog(Global.messagehandler);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks the server for download details and, on status 200, downloads and opens the file.
        /// Any other status does nothing; a failed request or an empty reply shows the error
        /// message. The returned string is always empty.
        /// </summary>
        private static string DownloadFile(long itemId)
        {
            string operationResult = string.Empty;

            try
            {
                HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create($"{WebAPI.GetBaseUrl()}Editor/Filesmode/CheckContent?sessionToken={Global.TokenId}&projectUId={Global.SelectedProject.ProjectUId}&itemId={itemId.ToString()}");
                using (StreamReader sr = new StreamReader(((HttpWebResponse)httpReq.GetResponse()).GetResponseStream(), true))
                {
                    ResultsWithStatusCode<DownloadDetails> response = JsonConvert.DeserializeObject<ResultsWithStatusCode<DownloadDetails>>(sr.ReadToEnd());
                    if (response.Status == StatusCode.Success)
                    {
                        onAfterDownloadResult(response.Data);
                    }
                }
            }
            catch (Exception)
            {
                FrmError frmError = new FrmError(new[] { "Unable to download/open the selected file.", "Please try again." });
                frmError.ShowDialog();
            }
            return operationResult;
        }

        private static void onAfterDownloadResult(DownloadDetails downloadDetails)
        {
            try
            {
                string sDrive = Common.GetDrive(Global.DType, Global.Version);
                // _filename comes from the server, so the combined path is checked below to make
                // sure it stays inside the drive folder.
                string sPath = Path.Combine(sDrive, _filename);

                if (!IsInsideFolder(sDrive, sPath))
                {
                    FrmError frmPathError = new FrmError(new[] { "Unable to download/open the selected file.", "Please try again." });
                    frmPathError.ShowDialog();
                    return;
                }

                using (var client = new System.Net.WebClient())
                {
                    // Overwrites any existing local file at sPath.
                    client.DownloadFile(downloadDetails.DownloadUrl, sPath);
                }

                FileInfo fi = new FileInfo(sPath);
                // Only .dwg files are opened. An .ifc download stays on disk and the error message
                // is shown instead.
                if (fi.Exists && (fi.Extension == ".dwg"))
                {
                    AutoCADApp.Application.DocumentManager.AppContextOpenDocument(sPath);
                }
                else
                {
                    FrmError frmError = new FrmError(new[] { "Unable to download/open the selected file.", "Please try again." });
                    frmError.ShowDialog();
                }
            }
            catch (Exception)
            {
                FrmError frmError = new FrmError(new[] { "Unable to download/open the selected file.", "Please try again." });
                frmError.ShowDialog();
            }
        }

        /// <summary>
        /// True only when path resolves to somewhere under baseFolder. The trailing separator stops
        /// a sibling folder from matching, for example C:\Drive must not match C:\Drive2\a.dwg. An
        /// empty baseFolder means the current directory.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

    }

   
}
