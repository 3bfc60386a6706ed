/*
 * InstallForRevit builds an ApplicationPlugins bundle under the common application data folder,
 * with Contents, Resources, Help, Windows and a per-version folder. CopyFilesForRevit then writes
 * the embedded PackageContents.xml to the bundle root and fills the version folder through
 * Utilities helpers. The digits from the version string name the old-files folder and the version
 * folder, while the whole string without spaces picks the embedded resources. The result is false
 * only when the manifest resource is missing; file errors propagate as exceptions.
 */
using PluginInstaller.Helper;
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace PluginInstaller.Revit
{
    public class RevitInstall
    {
        public static bool InstallForRevit(string revitVersion, string revitInstallPath)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Autodesk\ApplicationPlugins");
                
            // Takes the first run of digits, so "Revit 2018" gives revitVer[0] = "2018".
            string[] revitVer = Regex.Match(revitVersion, @"\d+").Value.Split(' ');
            Utilities.DeleteOldFiles(Path.Combine(revitInstallPath, revitVer[0]));

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Create the bundle folder
            path = Path.Combine(path, @"ZalteLinRevit.bundle");
            // CreateDirectory leaves an existing folder and its contents in place, so a rerun
            // keeps earlier bundle files except the version folder cleared below.
            Directory.CreateDirectory(path);

            // Create Content folder
            path = Path.Combine(path, @"Contents");
            Directory.CreateDirectory(path);

            // Create Resources folder
            string resourcesPath = Path.Combine(path, @"Resources");
            Directory.CreateDirectory(resourcesPath);

            // Create Help folder
            Directory.CreateDirectory(Path.Combine(path, @"Help"));

            // Create the Windows folder
            Directory.CreateDirectory(Path.Combine(path, @"Windows"));

            // Create the Version folder eg. "2018"

            string dirPath = Path.Combine(path, @"", @"Windows", revitVer[0]);
            // The recursive delete makes the version folder start empty, while folders for other
            // versions under Windows are kept.
            if (Directory.Exists(dirPath)) Directory.Delete(dirPath, true);
            Directory.CreateDirectory(dirPath);

            // Copying the resource files to the Version folder

            return CopyFilesForRevit(revitVersion, dirPath, resourcesPath);
        }

        private static bool CopyFilesForRevit(string revitVersion, string dirPath, string resourcePath)
        {
            // Stripping spaces forms the resource prefix, so "Revit 2018" selects resources
            // starting "PluginInstaller.Revit.Revit2018".
            revitVersion = revitVersion.Replace(" ", "");

            Stream XMLFile = Assembly.GetExecutingAssembly().GetManifestResourceStream("PluginInstaller.Revit." + "PackageContents.xml");
            int i = 0;
            // This false return comes after InstallForRevit has already created the folders.
            if (XMLFile == null) return false;

            string fileName = "PackageContents.xml";

            // resourcePath is bundle\Contents\Resources, so two parent steps reach the bundle
            // folder, where the manifest belongs.
            String bundlePath = Path.GetDirectoryName(Path.GetDirectoryName(resourcePath));


            if(File.Exists(Path.Combine(bundlePath, fileName)))
            {
                // The delete is needed because FileMode.CreateNew throws IOException when the file
                // already exists.
                File.Delete(Path.Combine(bundlePath, fileName));
            }


            FileStream file = new FileStream(Path.Combine(bundlePath, fileName), FileMode.CreateNew);
            // Copies the manifest byte by byte, with the loop bounded by the resource stream's
            // Length.
            for (i = 0; i < XMLFile.Length; i++)
                file.WriteByte((byte)XMLFile.ReadByte());
            file.Close();
            XMLFile.Close();

            // Copy the other files into respective version folder
            Utilities.CopyDlls("PluginInstaller.Revit." + revitVersion, dirPath);
            Utilities.InstallCefLibs(dirPath);

            Utilities.InstallZalteLinPrinter(dirPath);
            return true;
        }
    }
}
