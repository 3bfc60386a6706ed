using Autodesk.AutoCAD.ApplicationServices;
using IxraTor;
using IxraTor.Static;
using System;
using System.IO;
using System.Linq;
using AutoCADApp = Autodesk.AutoCAD.ApplicationServices.Core;

namespace TalveZo.Utilities
{
    /// <summary>
    /// Drawing helpers over the host's documents.
    /// </summary>
    public static class AutoCADUtils
    {
        /// <summary>
        /// True when an open drawing has this file name, ignoring case.
        /// </summary>
        public static bool IsFileAlreadyOpen(DocumentCollection documents, string fileName)
        {
            return documents.Any(d => string.Equals(Path.GetFileName(d.Name), Path.GetFileName(fileName), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Saves the active drawing into the drive folder under its own name and returns the path.
        /// </summary>
        public static string SaveFileLocal()
        {
            return SaveFileLocal(Path.GetFileName(AutoCADApp.Application.DocumentManager.MdiActiveDocument.Name));
        }

        /// <summary>
        /// Saves the active drawing into the drive folder as fileName and returns the path.
        /// </summary>
        public static string SaveFileLocal(string fileName)
        {
            string path = Path.Combine(Common.GetDrive(Global.DType, Global.Version), fileName);
            AutoCADApp.Application.DocumentManager.MdiActiveDocument.Database.SaveAs(path);
            return path;
        }
    }
}
