using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IxraTor.Enums;
using System.ComponentModel;

namespace ZalteLinRevit.CommandClasses
{
    /// <summary>
    /// Signs in through the helper browser, or goes straight to the project picker when a token is
    /// already held.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Description("Log-in")]
    public class CmdLogin : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Global.ExecuteBrowserProcess(string.IsNullOrEmpty(Global.TokenId) ? ActionPharse.Login : ActionPharse.ReLogin);
            return Result.Succeeded;
        }
    }
}
