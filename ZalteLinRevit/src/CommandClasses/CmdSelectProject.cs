/*
 * A Revit command that, once the user is logged in, starts the helper's browser in its
 * project-change mode.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IxraTor.Enums;
using System.ComponentModel;

namespace ZalteLinRevit.CommandClasses
{
    [Transaction(TransactionMode.Manual)]
    [Description("Select Project")]
    public class CmdSelectProject : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Without a token the command fails, and message carries the text back to Revit.
            if (string.IsNullOrEmpty(Global.TokenId))
            {
                message = "Please log in first.";
                return Result.Failed;
            }
            Global.ExecuteBrowserProcess(ActionPharse.ProjectChange);
            return Result.Succeeded;
        }
    }
}
