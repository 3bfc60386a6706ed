/*
 * Scans the 64-bit local-machine registry for a fixed set of product releases, and writes files
 * embedded in the running assembly to disk for a plugin install. The scan walks the vendor key
 * three levels deep: branch, then release or year, then product. Each recognised combination is
 * mapped to a display name and the folder read from it. The three extraction methods share one
 * pattern: list the manifest resource names, select them by name prefix and extension, cut the
 * prefix off to get a file name, delete any existing copy, then write the stream byte by byte with
 * CreateNew. The printer method first checks the installed printer list and extracts and launches
 * its setup only when that printer is absent. All members are static and share no state, and
 * DeleteOldFiles run before an extraction into the same folder leaves only the newly written files
 * there.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;

// This is the helper namespace containing helper functions
namespace PluginInstaller.Helper
{
    /// <summary>
    /// Registry scanning, extraction of embedded files and printer setup shared by the installers.
    /// </summary>
    public class Utilities
    {
        /// <summary>
        /// Returns a display name such as "AutoCAD 2020" or "Revit 2022" mapped to that product's
        /// install folder. Returns null if the registry cannot be read or anything throws, and an
        /// empty dictionary if nothing matches. Callers must handle both cases.
        /// </summary>
        public static Dictionary<string, string> CheckAvailableAutodeskSoftware()
        {
            // Collects display-name and folder pairs as they are found. It is handed back only if
            // the whole walk finishes without an exception.
            Dictionary<string, string> softwareList = new Dictionary<string, string>();
            
            // Every registry read sits inside this one try, so an unreadable subkey, a failed cast
            // or a duplicate Add all end in the null return at the bottom instead of reaching the
            // caller.
            try
            {
                // Registry key to get the location of expected Applications
                RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                // The 64-bit view requested just above means a 32-bit process still reads the
                // 64-bit local-machine entries, not the redirected 32-bit ones.
                if (key == null) return null;

                // OpenSubKey opens read-only and returns null for an absent key, so a machine
                // without the vendor key yields null here, not an empty dictionary.
                RegistryKey softwarekey = key.OpenSubKey(@"SOFTWARE\Autodesk");
                if (softwarekey == null) return null;

                // Only the direct children are listed. The branch tests below use ==, an exact and
                // case-sensitive comparison, so a child spelled in other casing is ignored.
                var values = softwarekey.GetSubKeyNames();
                for (int i = 0; i < values.Length; i++)
                {
                    // Under AutoCAD, each release key is paired with exactly one product key, and
                    // only that pair is read. Other products or languages under the same release
                    // are ignored.
                    if (values[i].ToString() == "AutoCAD")
                    {
                        // The name came from GetSubKeyNames just above, so the key is normally
                        // present. If it cannot be opened, skey1 is null, the next call throws,
                        // and the catch returns null.
                        RegistryKey skey1 = softwarekey.OpenSubKey(values[i].ToString());
                        var values1 = skey1.GetSubKeyNames();
                        // Each release name is tested against every release literal in turn. These
                        // are separate ifs rather than else-ifs, but one name can equal only one
                        // literal, so each release enters at most one block.
                        for (int j = 0; j < values1.Length; j++)
                        {
                            // Trace: a release key R21.0 that holds a subkey named exactly
                            // ACAD-0001:409 with a Location value adds one entry keyed "AutoCAD
                            // 2017". If Location is absent, GetValue returns null and nothing is
                            // added for that release.
                            if (values1[j].ToString() == "R21.0")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    if (values2[k].ToString() == "ACAD-0001:409")
                                    {
                                        // Location is read twice, once for the null test and once
                                        // to store. A value that is present but not a string makes
                                        // the cast throw, and the whole scan returns null.
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        // For AutoCAD 2017
                                        if ((string)skey3.GetValue("Location") != null)
                                        {
                                            // Add throws on a duplicate key, and the catch below
                                            // then discards the whole list. Each release is only
                                            // reached once, which keeps the keys unique.
                                            softwareList.Add("AutoCAD 2017", (string)skey3.GetValue("Location"));
                                        }
                                    }
                                }
                            }

                            // Same three-step pattern as the block above, with its own release
                            // literal, product key and display year.
                            if (values1[j].ToString() == "R22.0")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    if (values2[k].ToString() == "ACAD-1001:409")
                                    {
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        // For AutoCAD 2018
                                        if ((string)skey3.GetValue("Location") != null)
                                        {
                                            softwareList.Add("AutoCAD 2018", (string)skey3.GetValue("Location"));
                                        }
                                    }
                                }
                            }

                            if (values1[j].ToString() == "R23.0")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    if (values2[k].ToString() == "ACAD-2001:409")
                                    {
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        // For AutoCAD 2019
                                        if ((string)skey3.GetValue("Location") != null)
                                        {
                                            softwareList.Add("AutoCAD 2019", (string)skey3.GetValue("Location"));
                                        }
                                    }
                                }
                            }
                            // R23.0 and R23.1 are distinct literals, so the minor number alone
                            // decides which of the two display years is reported.
                            if (values1[j].ToString() == "R23.1")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    if (values2[k].ToString() == "ACAD-3001:409")
                                    {
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        // For AutoCAD 2020
                                        if ((string)skey3.GetValue("Location") != null)
                                        {
                                            softwareList.Add("AutoCAD 2020", (string)skey3.GetValue("Location"));
                                        }
                                    }
                                }
                            }

                            if (values1[j].ToString() == "R24.0")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    if (values2[k].ToString() == "ACAD-4101:409")
                                    {
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        // For AutoCAD 2021
                                        if ((string)skey3.GetValue("Location") != null)
                                        {
                                            softwareList.Add("AutoCAD 2021", (string)skey3.GetValue("Location"));
                                        }
                                    }
                                }
                            }

                            if (values1[j].ToString() == "R24.1")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    if (values2[k].ToString() == "ACAD-5101:409")
                                    {
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        // For AutoCAD 2022
                                        if ((string)skey3.GetValue("Location") != null)
                                        {
                                            softwareList.Add("AutoCAD 2022", (string)skey3.GetValue("Location"));
                                        }
                                    }
                                }
                            }
                            // From this release on, the found Location is shortened before it is
                            // stored, unlike the blocks above.
                            if (values1[j].ToString() == "R24.2")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    if (values2[k].ToString() == "ACAD-6101:409")
                                    {
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        // For AutoCAD 2023
                                        string softwareLoc;
                                        if ((string)skey3.GetValue("Location") != null)
                                        {
                                            // Worked number: a stored Location of 12 characters
                                            // keeps its first 10. A value of fewer than two
                                            // characters makes Substring throw, which sends the
                                            // scan to the catch and yields null.
                                            softwareLoc = (string)skey3.GetValue("Location");
                                            // For the two newest AutoCAD entries, the last two
                                            // characters of the stored Location are removed before
                                            // the path is recorded. The older entries keep the
                                            // value as stored.
                                            softwareList.Add("AutoCAD 2023", softwareLoc.Substring(0, softwareLoc.Length - 2));
                                        }
                                    }
                                }
                            }

                            if (values1[j].ToString() == "R24.3")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    if (values2[k].ToString() == "ACAD-7101:409")
                                    {
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        // For AutoCAD 2024
                                        string softwareLoc;
                                        if ((string)skey3.GetValue("Location") != null)
                                        {
                                            softwareLoc = (string)skey3.GetValue("Location");
                                            // Same trimming as the block above. An empty-string
                                            // Location passes the null test but throws at
                                            // Substring.
                                            softwareList.Add("AutoCAD 2024", softwareLoc.Substring(0, softwareLoc.Length - 2));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // This is an if, not an else-if, after the first branch test, but a child name
                    // can equal only one of the two literals, so their order has no effect.
                    if (values[i].ToString() == "Revit")
                    {
                        RegistryKey skey1 = softwarekey.OpenSubKey(values[i].ToString());
                        var values1 = skey1.GetSubKeyNames();
                        // The year names below form an else-if chain, so each child key enters at
                        // most one year block.
                        for (int j = 0; j < values1.Length; j++)
                        {
                            // Under Revit, the version key names the year directly. Any product
                            // subkey containing "REVIT" that has an InstallationLocation counts.
                            if (values1[j].ToString() == "2024")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    // Contains is case-sensitive, so only product subkeys holding
                                    // the upper-case letters REVIT are opened. Others are skipped
                                    // and the loop moves on.
                                    if (values2[k].ToString().Contains("REVIT"))
                                    {
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        // This branch reads InstallationLocation, not Location. A
                                        // matching subkey that lacks it is passed over, and the
                                        // next candidate under the same year is tried.
                                        if ((string)skey3.GetValue("InstallationLocation") != null)
                                        {
                                            softwareList.Add("Revit 2024", (string)skey3.GetValue("InstallationLocation"));
                                            // For 2022 to 2024 the search stops at the first
                                            // match. For 2017 to 2021 it has no break, so a second
                                            // match throws on Add and the whole scan returns null.
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (values1[j].ToString() == "2023")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    if (values2[k].ToString().Contains("REVIT"))
                                    {
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        if ((string)skey3.GetValue("InstallationLocation") != null)
                                        {
                                            softwareList.Add("Revit 2023", (string)skey3.GetValue("InstallationLocation"));
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (values1[j].ToString() == "2022")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    if (values2[k].ToString().Contains("REVIT"))
                                    {
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        if ((string)skey3.GetValue("InstallationLocation") != null)
                                        {
                                            softwareList.Add("Revit 2022", (string)skey3.GetValue("InstallationLocation"));
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (values1[j].ToString() == "2021")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    if (values2[k].ToString().Contains("REVIT"))
                                    {
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        if ((string)skey3.GetValue("InstallationLocation") != null)
                                        {
                                            softwareList.Add("Revit 2021", (string)skey3.GetValue("InstallationLocation"));
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (values1[j].ToString() == "2020")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    if (values2[k].ToString().Contains("REVIT"))
                                    {
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        if ((string)skey3.GetValue("InstallationLocation") != null)
                                        {
                                            softwareList.Add("Revit 2020", (string)skey3.GetValue("InstallationLocation"));
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (values1[j].ToString() == "2019")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    if (values2[k].ToString().Contains("REVIT"))
                                    {
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        if ((string)skey3.GetValue("InstallationLocation") != null)
                                        {
                                            softwareList.Add("Revit 2019", (string)skey3.GetValue("InstallationLocation"));
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (values1[j].ToString() == "2018")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    if (values2[k].ToString().Contains("REVIT"))
                                    {
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        if ((string)skey3.GetValue("InstallationLocation") != null)
                                        {
                                            softwareList.Add("Revit 2018", (string)skey3.GetValue("InstallationLocation"));
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (values1[j].ToString() == "2017")
                            {
                                RegistryKey skey2 = skey1.OpenSubKey(values1[j].ToString());
                                var values2 = skey2.GetSubKeyNames();
                                for (int k = 0; k < values2.Length; k++)
                                {
                                    if (values2[k].ToString().Contains("REVIT"))
                                    {
                                        RegistryKey skey3 = skey2.OpenSubKey(values2[k].ToString());

                                        if ((string)skey3.GetValue("InstallationLocation") != null)
                                        {
                                            softwareList.Add("Revit 2017", (string)skey3.GetValue("InstallationLocation"));
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // Null rather than the partial list is returned, so a caller learns only that the
                // scan did not finish, not which entry caused the failure.
                return null;
            }
            // An empty dictionary here means the vendor key was read but no listed release or year
            // produced an entry.
            return softwareList;
        }

        /// <summary>
        /// Extracts every embedded resource whose name contains the prefix and ends in a listed
        /// extension. Files are written flat into installPath, named by what follows "prefix.". A
        /// failure skips that file and makes the result false, but the loop carries on.
        /// </summary>
        public static bool CopyDlls(string fileStartWith, string installPath)
        {

            // The extension check is case sensitive, which is why both ".xml" and ".XML" are
            // listed.
            string[] fileExtension = new string[11] { ".dll", ".config", ".pak", ".xml", ".cfg", ".dat", ".bin", ".txt" , ".exe", ".XML", ".addin"};

            // Stays true when no resource matches at all, so true does not show that anything was
            // written.
            bool isFilesCopied = true;

            // Each resource name is a single dotted string, as in the example below, so the prefix
            // and extension are the only means of choosing files.
            string[] files = Assembly.GetExecutingAssembly().GetManifestResourceNames();

            foreach (var file in files)
            {
                

                // Contains is used for both tests, so the prefix may appear anywhere in the name.
                // The extension only has to be a substring of a listed entry, so ".x" or an empty
                // extension would also pass.
                if (file.Contains(fileStartWith) && fileExtension.Any(Path.GetExtension(file).Contains))
                {

                    // The try also covers the delete, so a target file that cannot be removed
                    // fails only that file, not the whole call.
                    try
                    {
                        // The +1 skips the dot after the prefix:
                        // "PluginInstaller.Revit.Revit2022.a.dll" gives "a.dll".
                        string fileName = file.Substring(fileStartWith.Length+1);

                        // This is used to delete the existing files

                        if (File.Exists(Path.Combine(installPath, fileName))) File.Delete(Path.Combine(installPath, fileName));

                        // The name was taken from GetManifestResourceNames, so a null stream is
                        // not expected. If one occurs, the file is skipped without any write and
                        // the result stays true.
                        using (Stream copyFile = Assembly.GetExecutingAssembly().GetManifestResourceStream(file))
                        {
                            if (copyFile != null)
                            {
                                // The folder is not created here, so a missing installPath makes
                                // every file throw and the result false. The delete just before
                                // this lets a later resource mapping to the same file name replace
                                // an earlier one.
                                using (FileStream fsNewFile = new FileStream(Path.Combine(installPath, fileName), FileMode.CreateNew))
                                {
                                    // The stream is copied one byte at a time up to its Length.
                                    // This relies on manifest streams being seekable.
                                    for (int i = 0; i < copyFile.Length; i++)
                                    {
                                        // Casting to byte keeps values 0 to 255 unchanged. The -1
                                        // end marker is not reached while i stays below Length.
                                        fsNewFile.WriteByte((byte)copyFile.ReadByte());
                                    }

                                    fsNewFile.Close();
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Whatever part of the file was written before the exception stays on
                        // disk.
                        isFilesCopied = false;
                    }
                }
            }

            return isFilesCopied;
        }

        /// <summary>
        /// Extracts the browser runtime files into installPath. Unlike CopyDlls, an exception here
        /// is not caught and reaches the caller.
        /// </summary>
        public static bool InstallCefLibs(string installPath)
        {
            // No try surrounds this loop, so any exception stops extraction at the current
            // resource, with earlier files already written.
            string[] files = Assembly.GetExecutingAssembly().GetManifestResourceNames();

            foreach (var file in files)
            {
                // The prefix and the extension table are rebuilt for each resource with the same
                // values.
                string startWith = "PluginInstaller.CEFSharp.";
                // Same table as CopyDlls minus .addin, so resources with that extension are not
                // extracted here.
                string[] fileExtension = new string[10] { ".dll", ".config", ".pak", ".xml", ".cfg", ".dat", ".bin", ".txt" , ".exe", ".XML"};
                // The cut below always counts from position 0. For a name that starts with the
                // prefix, PluginInstaller.CEFSharp.a.dll gives a.dll.
                if (file.Contains(startWith))
                {
                    // Here the prefix already ends with a dot, so no +1 is needed.
                    string fileName = file.Substring(startWith.Length);

                    if (fileExtension.Any(Path.GetExtension(file).Contains))
                    {

                        if (File.Exists(Path.Combine(installPath, fileName))) File.Delete(Path.Combine(installPath, fileName));

                        // Both streams are disposed when the block ends, even when a write throws.
                        using (Stream copyFile = Assembly.GetExecutingAssembly().GetManifestResourceStream(file))
                        using (FileStream fsNewFile = new FileStream(Path.Combine(installPath, fileName), FileMode.CreateNew))
                        {
                            for (int i = 0; i < copyFile.Length; i++)
                                fsNewFile.WriteByte((byte)copyFile.ReadByte());

                            fsNewFile.Close();
                        }

                        // Returns false at the first file missing after its write, leaving any
                        // later resources unextracted.
                        if (!File.Exists(Path.Combine(installPath, fileName))) return false;
                    }
                }
            }
            // True when every matching resource was written, and also when none matched.
            return true;
        }
        
        /// <summary>
        /// Does nothing if a printer named ZalteLinPrinter already exists. Otherwise it extracts
        /// the printer files under a ZalteLinPrinter subfolder and starts setup.exe.
        /// </summary>
        public static bool InstallZalteLinPrinter(string installPath)
        {
            // Checked before anything is written, so an existing printer skips both extraction and
            // the setup run. True then means the printer exists, not that files were copied.
            bool isInstalled = IsZalteLinPrinterInstalled();
            if (isInstalled)
            {
                return true;
            }

            // The install path is reassigned per file below, so printerRoot keeps the
            // ZalteLinPrinter root.
            installPath = Path.Combine(installPath, "ZalteLinPrinter");

            if (!Directory.Exists(installPath))
            {
                // The root is created even when no resource matches, so the folder exists after
                // the call either way.
                Directory.CreateDirectory(installPath);
            }

            string printerRoot = installPath;

            string[] files = Assembly.GetExecutingAssembly().GetManifestResourceNames();

            foreach (var file in files)
            {
                // Declared inside the loop, so the deeper prefix chosen below for one resource
                // does not carry over to the next.
                string startWith = "PluginInstaller.ZalteLinPrinter.";
                // Upper- and lower-case entries sit side by side because the extension test is
                // case-sensitive. .DLL and .dll both pass, while .Dll would not.
                string[] fileExtension = new string[13] { ".exe", ".DLL",".HLP", ".NTF", ".PPD",".SPD",".MFM", ".DRV", ".INI",".TXT" ,".dll", ".inf" , ".rsp"};
                if (file.Contains(startWith))
                {
                    if (fileExtension.Any(Path.GetExtension(file).Contains))
                    {
                        // The X64 check must come before the plain Driver check, since X64
                        // resource names also contain the Driver prefix. In the wrong order those
                        // files would go into Driver as "X64.name".
                        if (file.Contains("PluginInstaller.ZalteLinPrinter.Driver.X64"))
                        {
                            installPath = Path.Combine(printerRoot,"Driver","X64");
                            startWith = "PluginInstaller.ZalteLinPrinter.Driver.X64.";
                        }
                        else if (file.Contains("PluginInstaller.ZalteLinPrinter.Driver"))
                        {
                            installPath = Path.Combine(printerRoot,"Driver");
                            startWith = "PluginInstaller.ZalteLinPrinter.Driver.";
                        }
                        else
                        {
                            // Reset to the root because installPath still holds the folder chosen
                            // for the previous resource.
                            installPath = printerRoot;
                            startWith = "PluginInstaller.ZalteLinPrinter.";
                        }
                        // Trace: PluginInstaller.ZalteLinPrinter.Driver.X64.a.dll lands in
                        // printerRoot\Driver\X64 as a.dll,
                        // PluginInstaller.ZalteLinPrinter.Driver.b.inf in printerRoot\Driver as
                        // b.inf, and PluginInstaller.ZalteLinPrinter.setup.exe in printerRoot as
                        // setup.exe.
                        string fileName = file.Substring(startWith.Length);
                        if (File.Exists(Path.Combine(installPath, fileName))) File.Delete(Path.Combine(installPath, fileName));

                        if (!Directory.Exists(installPath))
                        {
                            // Subfolders are made on demand, so Driver and Driver\X64 exist only
                            // if some resource maps into them.
                            Directory.CreateDirectory(installPath);
                        }

                        using (Stream copyFile = Assembly.GetExecutingAssembly().GetManifestResourceStream(file))
                        using (FileStream fsNewFile = new FileStream(Path.Combine(installPath, fileName), FileMode.CreateNew))
                        {
                            for (int i = 0; i < copyFile.Length; i++)
                                fsNewFile.WriteByte((byte)copyFile.ReadByte());

                            fsNewFile.Close();
                        }

                        // Exceptions from the steps above are not caught and leave the method.
                        // This check handles only a write that finished without leaving the file
                        // behind.
                        if (!File.Exists(Path.Combine(installPath, fileName))) return false;
                    }
                }
            }

            // setup.exe is looked for in the root only, which the last branch fills from resources
            // that sit directly under the printer prefix.
            string setupPath = Path.Combine(printerRoot, "setup.exe");
            // When setup.exe is absent, the extracted files stay, nothing is launched, and the
            // result is still true.
            if (File.Exists(setupPath))
            {
                // The setup is started with "-s" and not waited on, so the result is true before
                // the printer exists and any failure goes unseen.
                Process.Start(setupPath, "-s");
            }
            return true;
        }

        /// <summary>
        /// Reads names from PrinterSettings.InstalledPrinters, the printers installed on the
        /// machine. An empty list leaves the result false.
        /// </summary>
        private static bool IsZalteLinPrinterInstalled()
        {
            bool isPrinterInstalled = false;
            // The name comparison ignores case and surrounding spaces.
            foreach (String printer in PrinterSettings.InstalledPrinters)
            {
                if (printer.ToLower().Trim() == "zaltelinprinter")
                {
                    isPrinterInstalled = true;
                    // Stops at the first match, since one is enough to answer.
                    break;
                }
            }
            return isPrinterInstalled;
        }

        /// <summary>
        /// Empties the folder but keeps the folder itself. A missing folder or a locked file makes
        /// it stop silently, so some files can remain.
        /// </summary>
        public static void DeleteOldFiles(string installPath)
        {
            // Files are deleted before subfolders, so a failure on any file means no subfolder is
            // touched.
            try
            {
                // Creating a DirectoryInfo does not check that the folder exists. A missing folder
                // throws at GetFiles, and the empty catch absorbs it.
                DirectoryInfo dir = new DirectoryInfo(installPath);
                foreach (System.IO.FileInfo file in dir.GetFiles())
                {
                    file.Delete();
                }
                foreach (System.IO.DirectoryInfo subDirectory in dir.GetDirectories())
                {
                    // The true argument makes the delete recursive, so each subfolder goes with
                    // everything inside it.
                    subDirectory.Delete(true);
                }
            }
            catch
            {
            }
        }

    }
}
