using Ionic.Zip;
using IxraTor.Enums;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace IxraTor
{
    /// <summary>
    /// Static helpers shared by the add-in: launch arguments for the browser process, local
    /// folders, embedded images, zipping and cleanup.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Get ArgumentFirstCall
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="drawingType"></param>
        /// <returns></returns>
        public static string GetArgumentFirstCall(string handle, DrawingType drawingType)
        {
            // Arguments are joined by single spaces, so any value containing a space would split
            // into extra arguments on the receiving side.
            return string.Format("{0} {1} {2}", handle, drawingType.ToString(), ActionPharse.FirstCall.ToString());
        }

        /// <summary>
        /// Get Login Argument
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="drawingType"></param>
        /// <param name="tokenId"></param>
        /// <returns></returns>
        public static string GetArgumentLogin(string handle, DrawingType drawingType, string tokenId)
        {
            return string.Format("{0} {1} {2} {3}", handle, drawingType.ToString(), ActionPharse.LoginTokenId.ToString(), tokenId);
        }

        /// <summary>
        /// Get Export pdf
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="drawingType"></param>
        /// <param name="tokenId"></param>
        /// <param name="projectUid"></param>
        /// <param name="navigateUrl"></param>
        /// <returns></returns>
        public static string GetArgumentExportPDF(string handle, DrawingType drawingType, string tokenId, string projectUid, string navigateUrl)
        {
            // The fields are positional: handle, drawing type, action, then action-specific
            // values. The receiver must read them in this same order.
            return string.Format("{0} {1} {2} {3} {4} {5}", handle, drawingType.ToString(), ActionPharse.ExportPDF.ToString(), tokenId, projectUid, navigateUrl);
        }

        /// <summary>
        /// Get Arguments for open revit or iq sketch
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="drawingType"></param>
        /// <param name="tokenId"></param>
        /// <param name="projectId"></param>
        /// <param name="projectUid"></param>
        /// <param name="navigateUrl"></param>
        /// <param name="isIQsketch"></param>
        /// <returns></returns>
        public static string GetArgumentOpenSketchOrFile(string handle, DrawingType drawingType, string tokenId, string projectId, string projectUid, string navigateUrl, bool isIQsketch = false)
        {
            // The isIQsketch flag only swaps the action token; every other field keeps its place.
            return string.Format("{0} {1} {2} {3} {4} {5} {6}", handle, drawingType.ToString(), isIQsketch ? ActionPharse.OpenIQSketch.ToString() : ActionPharse.OpenFile.ToString(), tokenId, projectId, projectUid, navigateUrl);
        }

        /// <summary>
        /// Get Argument for saveas
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="drawingType"></param>
        /// <param name="tokenId"></param>
        /// <param name="projectId"></param>
        /// <param name="projectUid"></param>
        /// <param name="navigateUrl"></param>
        /// <param name="folder"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetArgumentSaveAs(string handle, DrawingType drawingType, string tokenId, string projectId, string projectUid, string navigateUrl, string folder, string fileName)
        {
            // Nine fields, ending with folder and fileName, as the helper reads them.
            return string.Format("{0} {1} {2} {3} {4} {5} {6} {7} {8}", handle, drawingType.ToString(), ActionPharse.SaveAs.ToString(), tokenId, projectId, projectUid, navigateUrl, folder, fileName);
        }

        /// <summary>
        /// Gets Assembly Directory
        /// </summary>
        public static string AssemblyDirectory
        {
            get
            {
                // CodeBase is a URI, so it is converted through Uri.LocalPath to get a plain file
                // system path before taking the directory.
                return Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            }
        }

        /// <summary>
        /// Get CEF Browser Path
        /// </summary>
        public static string GetCEFBrowserPath
        {
            get
            {
                return Path.Combine(AssemblyDirectory, "CefSharpApp.exe");
            }
        }

        /// <summary>
        /// Gets file saving drive on system drive
        /// </summary>
        /// <param name="drawingType"></param>
        /// <param name="productVersion"></param>
        /// <returns></returns>
        public static string GetDrive(DrawingType drawingType, string productVersion)
        {
            // Example: with the system folder on C: this gives
            // C:\ZalteLin\<drawingType>\<productVersion>.
            var path = Path.Combine(Path.GetPathRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar), "ZalteLin", drawingType.ToString(), productVersion);
            try
            {
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                return path;
            }
            catch (Exception ex)
            {
                // On failure the exception message is returned in place of a path, so callers
                // cannot tell the two apart by type. GetDefaultDrive reports a status code
                // instead.
                return ex.Message;
            }
        }

        /// <summary>
        /// start CEF browser
        /// </summary>
        /// <param name="argument"></param>
        public static int StartCEFProcess(string argument)
        {
            using (Process proc = new Process())
            {
                proc.StartInfo.FileName = GetCEFBrowserPath;
                proc.StartInfo.Arguments = argument;
                proc.Start();
                return proc.Id;
            }
        }

        /// <summary>
        /// Gets sheet extractor executable path
        /// </summary>
        public static string GetODAPath
        {
            get
            {
                return Path.Combine(AssemblyDirectory, "BIMRV", "SheetExtractor.exe");
            }
        }

        /// <summary>
        /// gets the zip here
        /// </summary>
        public static string GetZipFiles(List<string> documentPaths, string zipDestinationPath)
        {
            // Paths that do not exist are removed from the caller's list itself, so the caller
            // sees its list changed.
            documentPaths.RemoveAll(x => !File.Exists(x));
            Random random = new Random();
            // The name comes from a random non-negative int. A clash with an existing zip in the
            // same folder is not checked.
            var outPath = Path.Combine(zipDestinationPath, random.Next().ToString() + ".zip");
            using (var zip = new ZipFile())
            {
                // Duplicate paths are dropped first. false means entries are not stored under
                // their source folder structure, and the archive folder is taken from
                // zipDestinationPath.
                zip.AddFiles(documentPaths.Distinct(), false, zipDestinationPath);
                zip.Save(outPath);
            }
            return outPath;
        }

        /// <summary>
        /// gets Bitmap from executing assembly
        /// </summary>
        /// <param name="imageName"></param>
        /// <param name="drawingType"></param>
        /// <returns></returns>
        public static BitmapImage getBitmap(string imageName, DrawingType drawingType)
        {
            try
            {
                // Resource name pattern: IxraTor.Resources.<drawingType>.<imageName>.bmp. A wrong
                // name gives a null stream, and the catch then returns null.
                var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream($"IxraTor.Resources.{drawingType.ToString()}.{imageName}.bmp");
                var image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = stream;
                // OnLoad reads the whole stream during EndInit, and Freeze makes the image usable
                // across threads.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                image.Freeze();
                return image;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Stream of Image from Embedded Resource
        /// </summary>
        /// <param name="imageName"></param>
        /// <param name="drawingType"></param>
        /// <returns></returns>
        public static Stream getStreamOfImageFromResource(string imageName, DrawingType drawingType)
        {
            try
            {
                // Returns null when no embedded .png matches the name; no exception is raised for
                // a missing resource.
                return Assembly.GetExecutingAssembly().GetManifestResourceStream($"IxraTor.Resources.{drawingType.ToString()}.{imageName}.png");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// File saving directory
        /// </summary>
        /// <param name="drawingType"></param>
        /// <param name="assemblyMajorVersion"></param>
        /// <returns></returns>
        public static string GetCurrentProjectPath(DrawingType drawingType, string assemblyMajorVersion)
        {
            return GetDrive(drawingType, assemblyMajorVersion);
        }

        /// <summary>
        /// get default drive
        /// </summary>
        /// <param name="drawingType"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static LogMessage GetDefaultDrive(DrawingType drawingType, string version)
        {
            // Builds the same path as GetDrive, but reports failure through StatusCode rather than
            // by returning the message text.
            var path = Path.Combine(Path.GetPathRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar), "ZalteLin", drawingType.ToString(), version);
            try
            {
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                var msg = new LogMessage();
                msg.Message = path;
                msg.MsgStatusCode = StatusCode.Success;
                return msg;
            }
            catch (Exception ex)
            {
                var msg = new LogMessage();
                msg.Message = ex.Message;
                msg.MsgStatusCode = StatusCode.Error;
                return msg;
            }
        }

        /// <summary>
        /// File Tracking file Path
        /// </summary>
        /// <param name="drawingType"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string GetFileTrackingPath(DrawingType drawingType, string version)
        {
            // Returns an empty string when the folder cannot be created, so callers must check for
            // that before using the path.
            var defaultDrive = GetDefaultDrive(drawingType, version);
            if (defaultDrive.MsgStatusCode == StatusCode.Success)
            {
                if (!Directory.Exists(defaultDrive.Message))
                    Directory.CreateDirectory(defaultDrive.Message);
                var trackingPath = Path.Combine(defaultDrive.Message, CoreGlobal.TrackingFileName);
                return trackingPath;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Removes Invalid Characters From File Name
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetValidFileName(string fileName)
        {
            // Invalid characters and spaces both become underscores. Example: "my file?.rvt"
            // becomes "my_file_.rvt".
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                fileName = fileName.Replace(c, '_');
            return fileName.Replace(" ", "_");
        }

        /// <summary>
        /// Delete Temporary files
        /// </summary>
        /// <param name="files"></param>
        public static void DeleteFiles(List<string> files)
        {
            for (int i = 0; i < files.Count(); i++)
            {
                try
                {
                    // Each delete is attempted on its own, so one locked or missing file does not
                    // stop the rest.
                    System.IO.File.Delete(files[i]);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Gets IFC mapping file
        /// </summary>
        public static string GetIfcMappingFile
        {
            get
            {
                return System.IO.Path.Combine(AssemblyDirectory, "ifcMapping.txt");
            }
        }
    }
}
