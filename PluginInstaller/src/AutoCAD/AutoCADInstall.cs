/*
 * Creates an AutoCAD plugin bundle for one AutoCAD version and fills it from resources embedded in
 * the installer assembly. InstallForAutoCAD builds the tree
 * ApplicationPlugins\TalveZo.bundle\Contents, with Resources, Help and Windows\<version> folders.
 * It then passes the version folder and the Resources folder to CopyFilesForAutoCAD, which writes
 * the menu and manifest files and calls Utilities for DLLs and CEF libraries.
 */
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
        /// Installs the bundle under a folder named "ApplicationPlugins" beside installPath, after
        /// deleting installPath's numbered version subfolder.
        /// </summary>
        public static bool InstallForAutoCAD(string acadVersion, string installPath)
        {
            // Only the first run of digits is kept, so "AutoCAD 2021" gives "2021" as the name of
            // the version folders.
            var versionNumber = Regex.Match(acadVersion, @"\d+").Value;

            // delete older plugin directory
            var delPath = Path.Combine(installPath, versionNumber);
            Utilities.DeleteOldFiles(delPath);

            // The bundle goes next to installPath, not under it, so installPath must not end in
            // a separator.
            installPath = Path.GetDirectoryName(installPath) + "\\ApplicationPlugins";

            Directory.CreateDirectory(installPath);

            installPath = Path.Combine(installPath, "TalveZo.bundle");

            Directory.CreateDirectory(installPath);

            installPath = Path.Combine(installPath, "Contents");
            Directory.CreateDirectory(installPath);

            var resourcePath = Path.Combine(installPath, "Resources");
            Directory.CreateDirectory(resourcePath);
            Directory.CreateDirectory(Path.Combine(installPath, "Help"));

            Directory.CreateDirectory(Path.Combine(installPath, "Windows"));
            var dirPath = Path.Combine(installPath, "Windows", versionNumber);
            // Clearing this version's folder leaves only the files copied next, while folders for
            // other versions under Windows are kept.
            if (Directory.Exists(dirPath))
            {
                Directory.Delete(dirPath, true);
            }
            Directory.CreateDirectory(dirPath);

            return CopyFilesForAutoCAD(acadVersion, dirPath, resourcePath);
        }

        private static bool CopyFilesForAutoCAD(string acadVersion, string dirPath, string resourcePath)
        {
            // Spaces are removed so the version fits the embedded resource prefix; "AutoCAD 2021"
            // becomes "AutoCAD2021".
            acadVersion = acadVersion.Replace(" ", "");

            Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PluginInstaller.AutoCAD.TalveZo.cuix");
            if (resourceStream == null)
            {
                // The folders created by the caller stay on disk when this returns false.
                return false;
            }
            string filename = @"TalveZo.cuix";

            // FileMode.CreateNew throws if the file already exists, so any earlier copy is deleted
            // first.
            if (File.Exists(Path.Combine(resourcePath, filename)))
            {
                File.Delete(Path.Combine(resourcePath, filename));
            }

            FileStream outStream = new FileStream(Path.Combine(resourcePath, filename), FileMode.CreateNew);
            // The copy runs byte by byte for Length bytes, so it needs a stream that reports its
            // length.
            for (int i = 0; i < resourceStream.Length; i++)
                outStream.WriteByte((byte)resourceStream.ReadByte());
            outStream.Close();

            resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PluginInstaller.AutoCAD.PackageContents.xml");
            if (resourceStream == null)
                return false;
            filename = @"PackageContents.xml";

            // Two levels up from Resources is the TalveZo.bundle folder, where PackageContents.xml
            // is written.
            var destPath = Path.GetDirectoryName(Path.GetDirectoryName(resourcePath));
            if (File.Exists(Path.Combine(destPath, filename)))
                File.Delete(Path.Combine(destPath, filename));

            outStream = new FileStream(Path.Combine(destPath, filename), FileMode.CreateNew);

            for (int i = 0; i < resourceStream.Length; i++)
                outStream.WriteByte((byte)resourceStream.ReadByte());
            outStream.Close();

            // This runs only after both embedded files were found, so a missing resource returns
            // before any DLL is copied.
            Utilities.CopyDlls("PluginInstaller.AutoCAD." + acadVersion, dirPath);

            Utilities.InstallCefLibs(dirPath);

            return true;
        }
    }
}
