using Microsoft.Win32;
using System;

namespace IxraTor
{
    /// <summary>
    /// Per-user settings kept under HKEY_CURRENT_USER.
    /// </summary>
    public class RegistrySettings
    {
        /// <summary>
        /// Set registry value
        /// </summary>
        /// <param name="iValue"></param>
        /// <param name="productVersion"></param>
        public static void SetRegistryValues(string iValue, string productVersion)
        {
            // The key path ends with the product version, so each version keeps its own SavePath.
            RegistryKey registryKeyDet = Registry.CurrentUser.OpenSubKey($@"SOFTWARE\Autodesk\Revit\Shortcuts\{"ZalteLin"}\{productVersion}", true);
            var name = "SavePath";
            if (registryKeyDet != null)
            {
                registryKeyDet.SetValue(name, iValue, RegistryValueKind.String);
                registryKeyDet.Close();
            }
            else
            {
                // CreateSubKey also creates any missing parent keys along the path.
                registryKeyDet = Registry.CurrentUser.CreateSubKey($@"SOFTWARE\Autodesk\Revit\Shortcuts\{"ZalteLin"}\{productVersion}");
                registryKeyDet.SetValue(name, iValue, RegistryValueKind.String);
                registryKeyDet.Close();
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
            RegistryKey registryKeyDet = Registry.CurrentUser.OpenSubKey($@"SOFTWARE\Autodesk\Revit\Shortcuts\{"ZalteLin"}\{productVersion}");
            if (registryKeyDet != null)
            {
                // If the key exists but SavePath is missing, GetValue returns null and ToString
                // throws.
                value = registryKeyDet.GetValue("SavePath").ToString();
                registryKeyDet.Close();
            }
            return value;
        }

        /// <summary>
        /// Set ZalteLin by pass print value
        /// </summary>
        public static void SetZalteLinPrinterByPassValue()
        {
            RegistryKey registryKeyDet = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ZalteLinPrinter", true);
            if (registryKeyDet != null)
            {
                // Stored as the string "1", not as a DWORD.
                registryKeyDet.SetValue("BypassSaveAs", "1", RegistryValueKind.String);
                registryKeyDet.Close();
            }
            else
            {
                registryKeyDet = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ZalteLinPrinter");
                registryKeyDet.SetValue("BypassSaveAs", "1", RegistryValueKind.String);
                registryKeyDet.Close();
            }
        }

        /// <summary>
        /// Set ZalteLinPrinter print path
        /// </summary>
        /// <param name="pdfPath"></param>
        public static void SetZalteLinPrinterPrintPath(string pdfPath)
        {
            RegistryKey registryKeyDet = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ZalteLinPrinter", true);
            if (registryKeyDet != null)
            {
                registryKeyDet.SetValue("OutputFile", pdfPath, RegistryValueKind.String);
                registryKeyDet.Close();
            }
            else
            {
                registryKeyDet = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ZalteLinPrinter");
                registryKeyDet.SetValue("OutputFile", pdfPath, RegistryValueKind.String);
                registryKeyDet.Close();
            }
        }
    }
}
