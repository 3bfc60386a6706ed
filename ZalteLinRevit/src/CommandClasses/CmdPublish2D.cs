/*
 * Turns every sheet and plan that RevitUtils.GetSheets returns into a PDF in a "<title>_2D" folder
 * under the drive. Each view goes through Revit's own PDF export first, and through the ZalteLin
 * printer when that export fails. The PDFs are zipped and uploaded through CmdSave.Upload into the
 * drawing set named in the options, as a reference to the model id saved in
 * Global.refSelectedContentId. The local PDFs and the zip are then deleted, and on success a
 * tracking record for the upload is written.
 */
using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;
using IxraTor;
using IxraTor.API;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZalteLinRevit.UI;
using ZalteLinRevit.Utilities;

namespace ZalteLinRevit.CommandClasses
{
    /// <summary>
    /// The sketch editor's 2D options: every printable sheet and plan to PDF, zipped and uploaded
    /// into the chosen drawing set as the model's 2D reference.
    /// </summary>
    internal static class CmdPublish2D
    {
        internal static void onSelect2DOptions(ExtractSheetInput options)
        {
            Document document = MessageHandler.commandData.Application.ActiveUIDocument.Document;
            // Directory.CreateDirectory does nothing if the folder already exists, so repeated
            // publishes reuse it.
            string folder = Path.Combine(Common.GetDrive(Global.DType, Global.Version), document.Title + "_2D");
            Directory.CreateDirectory(folder);
            List<string> pdfs = new List<string>();
            foreach (SheetsInfo sheet in RevitUtils.GetSheets(document))
            {
                // The sheet id is narrowed to int to build the Revit ElementId.
                View view = (View)document.GetElement(new ElementId((int)sheet.SheetId));
                string pdf = Path.Combine(folder, Common.GetValidFileName(sheet.SheetName) + ".pdf");
                // PrintSheetByRevitPdf returning false is what switches to the printer route.
                if (!RevitUtils.PrintSheetByRevitPdf(document, view, pdf))
                {
                    // Through the ZalteLin printer, which writes where its registry settings say.
                    RegistrySettings.SetZalteLinPrinterByPassValue();
                    // The bypass value and the output path are written to the registry before
                    // printing, so the printer writes this sheet to pdf.
                    RegistrySettings.SetZalteLinPrinterPrintPath(pdf);
                    RevitUtils.CreatePrintSetting(document);
                    RevitUtils.PrintSheet(document, view, pdf);
                }
                // The path is listed whether or not either print wrote the file.
                pdfs.Add(pdf);
            }
            string zip = Common.GetZipFiles(pdfs, folder);
            options.FileName = document.Title + "_2D.zip";
            options.Filelocation = IxraTor.Enums.DrawingType.Model.ToString();
            // The upload goes into the chosen drawing set, not the model's folder.
            options.FolderId = options.DrawingFolderId;
            options.SessionId = Global.TokenId;
            options.Project = Global.SelectedProject;
            options.OverWrite = false;
            // The reference is the model id that SaveModel stores after a successful save.
            options.RefContentId = Global.refSelectedContentId;
            ItemDetails sheets = CmdSave.Upload(zip, options);
            // Local files are removed before the result is checked, so they are gone even when the
            // upload failed. The _2D folder itself stays.
            Common.DeleteFiles(pdfs.Append(zip).ToList());
            if (sheets == null)
            {
                return;
            }
            // ReferenceFileId links the tracking record for the sheets to the model it came from.
            DriveFileInfo.CreateFileTrackingJson(new DriveFileInfo
            {
                FileId = sheets.id,
                FileName = sheets.FileName,
                ReferenceFileId = Global.refSelectedContentId,
                ProjectId = Global.SelectedProject.ProjectId,
                FolderId = System.Convert.ToInt64(sheets.FolderId)
            }, Global.FileTrackingPath);
            MessageBox.Show("Sheets have been successfully published to " + options.DrawingFolderName, "File publish");
        }
    }
}
