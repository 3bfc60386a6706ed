/*
 * Tests the plug-in installer under Mono: finding host programs from HKLM registry entries,
 * copying built files and laying out bundles for the AutoCAD and Revit hosts. Write adds host
 * entries to Mono's file-backed registry, and Dispose deletes its autodesk branch. Every test
 * therefore starts without host entries. The registry collection keeps these tests from running in
 * parallel with others in that collection.
 */
using Microsoft.Win32;
using PluginInstaller.AutoCAD;
using PluginInstaller.Helper;
using PluginInstaller.Revit;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

namespace Tests
{
    [Collection("registry")]
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// Mono keeps the LocalMachine hive as folders under this path, which Write and Dispose
        /// edit directly.
        /// </summary>
        private const string MonoLocalMachine = "/etc/mono/registry/LocalMachine";

        /// <summary>
        /// Writes a value under HKLM. Mono keeps key names in lower case, so the names as the
        /// host's installer writes them are linked beside them, as a Windows registry shows them.
        /// </summary>
        private static void Write(string path, string name, string value)
        {
            RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).CreateSubKey(path).SetValue(name, value);
            var folder = MonoLocalMachine;
            // Walks the key one part at a time; for SOFTWARE\Autodesk it makes the link SOFTWARE
            // to software, then software/Autodesk to software/autodesk.
            foreach (var part in path.Split('\\'))
            {
                var cased = Path.Combine(folder, part);
                folder = Path.Combine(folder, part.ToLowerInvariant());
                // Parts already in lower case, and links an earlier call made, are skipped.
                if (cased != folder && !Directory.Exists(cased))
                    symlink(folder, cased);
            }
        }

        /// <summary>
        /// libc's symlink(target, linkPath) creates linkPath pointing at target.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libc")]
        private static extern int symlink(string target, string linkPath);

        public void Dispose()
        {
            // The lower-case autodesk folder holds every value Write stores.
            if (Directory.Exists(Path.Combine(MonoLocalMachine, "software", "autodesk")))
                Directory.Delete(Path.Combine(MonoLocalMachine, "software", "autodesk"), true);
        }

        private static string TempFolder()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        [Fact]
        public void HostsAreFoundByTheirRegistryEntries()
        {
            // Clears what earlier tests left so an empty registry yields null.
            Dispose();
            Assert.Null(Utilities.CheckAvailableAutodeskSoftware());

            // Of these three AutoCAD keys two are reported, as AutoCAD 2024 and AutoCAD 2017; the
            // third is left out, and the 2024 location loses its last path part.
            Write(@"SOFTWARE\Autodesk\AutoCAD\R24.3\ACAD-7101:409", "Location", "/opt/AutoCAD 2024/R2");
            Write(@"SOFTWARE\Autodesk\AutoCAD\R21.0\ACAD-0001:409", "Location", "/opt/AutoCAD 2017");
            Write(@"SOFTWARE\Autodesk\AutoCAD\R24.2\ACAD-9999:409", "Location", "/opt/unknown");
            // Revit keys count only with an InstallationLocation value: 2023 has only Other and is
            // skipped, and the two 2021 keys give one entry.
            Write(@"SOFTWARE\Autodesk\Revit\2024\REVIT-05:0409", "InstallationLocation", "/opt/Revit 2024/");
            Write(@"SOFTWARE\Autodesk\Revit\2023\REVIT-05:0409", "Other", "/opt/Revit 2023/");
            Write(@"SOFTWARE\Autodesk\Revit\2021\REVIT-05:0409", "InstallationLocation", "/opt/Revit 2021/");
            Write(@"SOFTWARE\Autodesk\Revit\2021\REVIT-06:0409", "InstallationLocation", "/opt/Revit 2021/");

            var found = Utilities.CheckAvailableAutodeskSoftware();
            Assert.Equal("/opt/AutoCAD 2024/", found["AutoCAD 2024"]);
            Assert.Equal("/opt/AutoCAD 2017", found["AutoCAD 2017"]);
            Assert.Equal("/opt/Revit 2024/", found["Revit 2024"]);
            Assert.Equal("/opt/Revit 2021/", found["Revit 2021"]);
            Assert.Equal(4, found.Count);

            // Checking an item, by click or key, enables Install; unchecking it disables it again.
            var welcome = new PluginInstaller.Forms.FormWelcome();
            welcome.Show();
            // The list and button are private fields, so they are read by reflection.
            var list = (System.Windows.Forms.CheckedListBox)typeof(PluginInstaller.Forms.FormWelcome).GetField("cadCheckListBox", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(welcome);
            var install = (System.Windows.Forms.Button)typeof(PluginInstaller.Forms.FormWelcome).GetField("btnSelectCadSoftwareInstall", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(welcome);
            list.Items.AddRange(found.Keys.ToArray());
            list.SetItemChecked(1, true);
            // DoEvents processes pending messages before Enabled is read.
            System.Windows.Forms.Application.DoEvents();
            Assert.True(install.Enabled);
            list.SetItemChecked(1, false);
            System.Windows.Forms.Application.DoEvents();
            Assert.False(install.Enabled);
            welcome.Close();
        }

        [Fact]
        public void FilesAreCopiedByPrefixAndExtension()
        {
            var folder = TempFolder();
            // The AutoCAD add-in dll for the host year and the package xml are copied, while the
            // .cuix resource is not.
            Assert.True(Utilities.CopyDlls("PluginInstaller.AutoCAD", folder));
            var names = Directory.GetFiles(folder).Select(Path.GetFileName).ToList();
            Assert.Contains("AutoCAD2024.TalveZo.dll", names);
            Assert.Contains("PackageContents.xml", names);
            Assert.DoesNotContain("TalveZo.cuix", names);
        }

        [Fact]
        public void BundlesAreLaidOutWithTheAddInsAndTheHelper()
        {
            var host = TempFolder();
            // The host path ends in /R2, and the bundle goes under the folder above it, AutoCAD
            // 2024/ApplicationPlugins.
            Assert.True(AutoCADInstall.InstallForAutoCAD("AutoCAD 2024", Path.Combine(host, "AutoCAD 2024") + "/R2"));
            var bundle = Path.Combine(host, "AutoCAD 2024", "ApplicationPlugins", "TalveZo.bundle");
            Assert.True(File.Exists(Path.Combine(bundle, "PackageContents.xml")));
            Assert.True(File.Exists(Path.Combine(bundle, "Contents", "Resources", "TalveZo.cuix")));
            var cad = Path.Combine(bundle, "Contents", "Windows", "2024");
            // The add-in, shared library, helper executable and their configs all sit together in
            // the 2024 folder.
            foreach (var file in new[] { "TalveZo.dll", "IxraTor.dll", "Newtonsoft.Json.dll", "AutoDeskPlugin.dll.config", "CefSharpApp.exe", "CefSharpApp.exe.config", "CefSharp.dll" })
                Assert.True(File.Exists(Path.Combine(cad, file)), file);

            // The Revit bundle goes to the common application data plug-in folder whatever folder
            // is passed, and includes the printer folder.
            Assert.True(RevitInstall.InstallForRevit("Revit 2024", TempFolder()));
            var bim = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Autodesk", "ApplicationPlugins", "ZalteLinRevit.bundle");
            Assert.True(File.Exists(Path.Combine(bim, "PackageContents.xml")));
            foreach (var file in new[] { "ZalteLinRevit.dll", "ZalteLinRevit.addin", "IxraTor.dll", "CefSharpApp.exe" })
                Assert.True(File.Exists(Path.Combine(bim, "Contents", "Windows", "2024", file)), file);
            Assert.True(Directory.Exists(Path.Combine(bim, "Contents", "Windows", "2024", "ZalteLinPrinter")));
        }
    }
}
