/*
 * Reads and writes per-user registry strings under HKEY_CURRENT_USER. A save path is kept under a
 * Revit shortcuts key named by product version, and a bypass flag and an output file are kept
 * under a printer key. Each setter opens its key writable and creates the key when it is absent,
 * then writes one string value and closes the key. The getter returns null when the version's key
 * is missing.
 */
using Microsoft.Win32;
using System;

namespace IxraTor
{
    public class RegistrySettings
    {
        /// <summary>
        /// Set registry value
        /// </summary>
        /// <param name="savePath"></param>
        /// <param name="productVersion"></param>
        public static void SetRegistryValues(string savePath, string productVersion)
        {
            // Opened with write access; null means the key does not exist yet.
            RegistryKey registryKey = Registry.CurrentUser.OpenSubKey($@"SOFTWARE\Autodesk\Revit\Shortcuts\ZalteLin\{productVersion}", true);
            var name = "SavePath";
            if (registryKey != null)
            {
                // SetValue adds SavePath or replaces its current value.
                registryKey.SetValue(name, savePath, RegistryValueKind.String);
                registryKey.Close();
            }
            else
            {
                // CreateSubKey also creates any missing parent keys along the path.
                registryKey = Registry.CurrentUser.CreateSubKey($@"SOFTWARE\Autodesk\Revit\Shortcuts\ZalteLin\{productVersion}");
                registryKey.SetValue(name, savePath, RegistryValueKind.String);
                registryKey.Close();
            }
        }

        /// <summary>
        /// get registry value
        /// </summary>
        /// <param name="productVersion"></param>
        /// <returns></returns>
        public static string GetRegistryValue(string productVersion)
        {
            String value = null;
            // Opened read-only, since the value is only read here.
            RegistryKey registryKey = Registry.CurrentUser.OpenSubKey($@"SOFTWARE\Autodesk\Revit\Shortcuts\ZalteLin\{productVersion}");
            if (registryKey != null)
            {
                value = registryKey.GetValue("SavePath").ToString();
                // The value is already held as a string, so the key can be closed before
                // returning.
                registryKey.Close();
            }
            return value;
        }

        /// <summary>
        /// Set ZalteLin by pass print value
        /// </summary>
        public static void SetZalteLinPrinterByPassValue()
        {
            RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ZalteLinPrinter", true);
            if (registryKey != null)
            {
                // Stored as the string "1", not as a numeric DWORD.
                registryKey.SetValue("BypassSaveAs", "1", RegistryValueKind.String);
                registryKey.Close();
            }
            else
            {
                registryKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ZalteLinPrinter");
                registryKey.SetValue("BypassSaveAs", "1", RegistryValueKind.String);
                registryKey.Close();
            }
        }

        /// <summary>
        /// Set ZalteLinPrinter print path
        /// </summary>
        /// <param name="pdfPath"></param>
        public static void SetZalteLinPrinterPrintPath(string pdfPath)
        {
            RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ZalteLinPrinter", true);
            if (registryKey != null)
            {
                // Replaces any earlier OutputFile value with pdfPath on each call.
                registryKey.SetValue("OutputFile", pdfPath, RegistryValueKind.String);
                registryKey.Close();
            }
            else
            {
                registryKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ZalteLinPrinter");
                registryKey.SetValue("OutputFile", pdfPath, RegistryValueKind.String);
                registryKey.Close();
            }
        }
    }
}
