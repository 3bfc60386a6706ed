using System;
using System.IO;
using PluginInstaller.Helper;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace PluginInstaller.AutoCAD
{
    public class AutoCADInstall
    {

        /// <summary>
        /// Installs the bundle under a folder named "ApplicationPlugins" beside iInstallPath, after
        /// deleting iInstallPath's numbered version subfolder.
        /// </summary>
        public static bool InstallForAutoCAD(string iAcadVersion, string iInstallPath)
        {
            // Takes the first run of digits in the version string, or an empty string when there
            // is none.
            var versionNumber = Regex.Match(iAcadVersion, @"\d+").Value;

            // delete older plugin directory
            var delPath = Path.Combine(iInstallPath, versionNumber);
            Utilities.DeleteOldFiles(delPath);

            // The bundle goes next to iInstallPath, not under it, so iInstallPath must not end in
            // a separator.
            iInstallPath = Path.GetDirectoryName(iInstallPath) + "\\ApplicationPlugins";

            Directory.CreateDirectory(iInstallPath);

            iInstallPath = Path.Combine(iInstallPath, "TalveZo.bundle");

            Directory.CreateDirectory(iInstallPath);

            iInstallPath = Path.Combine(iInstallPath, "Contents");
            Directory.CreateDirectory(iInstallPath);

            var resourcePath = Path.Combine(iInstallPath, "Resources");
            Directory.CreateDirectory(resourcePath);
            Directory.CreateDirectory(Path.Combine(iInstallPath, "Help"));

            Directory.CreateDirectory(Path.Combine(iInstallPath, "Windows"));
            // Each version keeps its own library folder under Contents\Windows, so installing one
            // version leaves the others in place.
            var dirPath = Path.Combine(iInstallPath, "Windows", versionNumber);
            if (Directory.Exists(dirPath))
            {
                Directory.Delete(dirPath, true);
            }
            Directory.CreateDirectory(dirPath);

            return CopyFilesForAutoCAD(iAcadVersion, dirPath, resourcePath);
        }

        private static bool CopyFilesForAutoCAD(string iAcadVersion, string dirPath, string resourcePath)
        {
            // Resource names carry no spaces, so the version text is compacted before it is used
            // to find the version's libraries.
            iAcadVersion = iAcadVersion.Replace(" ", "");

            Stream fs = Assembly.GetExecutingAssembly().GetManifestResourceStream("PluginInstaller.AutoCAD.TalveZo.cuix");
            if (fs == null)
            {
                return false;
            }
            string filename = @"TalveZo.cuix";

            if (File.Exists(Path.Combine(resourcePath, filename)))
            {
                File.Delete(Path.Combine(resourcePath, filename));
            }

            // CreateNew throws if the file exists, which is why any existing copy is deleted
            // first.
            FileStream outStream = new FileStream(Path.Combine(resourcePath, filename), FileMode.CreateNew);
            for (int i = 0; i < fs.Length; i++)
                outStream.WriteByte((byte)fs.ReadByte());
            outStream.Close();

            fs = Assembly.GetExecutingAssembly().GetManifestResourceStream("PluginInstaller.AutoCAD.PackageContents.xml");
            if (fs == null)
                return false;
            filename = @"PackageContents.xml";

            // Two levels up from Contents\Resources is the bundle root, where the package manifest
            // must sit.
            var destPath = Path.GetDirectoryName(Path.GetDirectoryName(resourcePath));
            if (File.Exists(Path.Combine(destPath, filename)))
                File.Delete(Path.Combine(destPath, filename));

            outStream = new FileStream(Path.Combine(destPath, filename), FileMode.CreateNew);

            for (int i = 0; i < fs.Length; i++)
                outStream.WriteByte((byte)fs.ReadByte());
            outStream.Close();

            Utilities.CopyDlls("PluginInstaller.AutoCAD." + iAcadVersion, dirPath);

            Utilities.InstallCefLibs(dirPath);

            return true;
        }
    }
}
