using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IxraTor;
using IxraTor.Enums;
using System;
using System.ComponentModel;
using System.IO;
using ZalteLinRevit.UI;

namespace ZalteLinRevit.CommandClasses
{
    /// <summary>
    /// Save As through the helper's folder choice; the result saves as Save does.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Description("Save As")]
    public class CmdSaveAs : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (!MessageHandler.BeginCommand(commandData, ref message))
            {
                return Result.Failed;
            }
            string fileName = Path.GetFileNameWithoutExtension(commandData.Application.ActiveUIDocument.Document.PathName);
            Global.ExecuteBrowserProcess(ActionPharse.SaveAs, Common.GetValidFileName(string.IsNullOrEmpty(fileName) ? "Model" : fileName));
            return Result.Succeeded;
        }

        /// <summary>
        /// Called with the helper's folder and name; the name gains ".rvt" when it lacks it in any
        /// letter case.
        /// </summary>
        internal static void onSaveAsResult(string folderId, string fileName)
        {
            Global.SelectedFolderId = string.IsNullOrEmpty(folderId) ? 0 : Convert.ToInt64(folderId);
            if (!string.Equals(Path.GetExtension(fileName), ".rvt", StringComparison.OrdinalIgnoreCase))
            {
                fileName += ".rvt";
            }
            CmdSave.SaveModel(fileName);
        }
    }
}
