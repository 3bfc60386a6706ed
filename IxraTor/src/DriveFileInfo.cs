using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IxraTor
{
    /// <summary>
    /// One record of the local tracking file: a drive file with its project, folder and reference ids.
    /// </summary>
    public class DriveFileInfo
    {
        /// <summary>
        /// file name
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// file id
        /// </summary>
        public long FileId { get; set; }

        /// <summary>
        /// reference file id
        /// </summary>
        public long ReferenceFileId { get; set; }

        /// <summary>
        /// project id
        /// </summary>
        public long ProjectId { get; set; }

        /// <summary>
        /// folder id
        /// </summary>
        public long FolderId { get; set; }

        /// <summary>
        /// Create json file
        /// </summary>
        /// <param name="driveFileInfo"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool CreateFileTrackingJson(DriveFileInfo driveFileInfo, string path)
        {
            // Read-modify-write: the whole list is loaded, any record with the same FileId is
            // replaced, and the file is rewritten. Calls that run at the same time can lose
            // entries.
            try
            {
                // A missing file yields null, and a fresh list is started; an existing file that
                // cannot be read is not written over, so its records are kept.
                var fileInfoList = ReadFileTrackingJson(path);
                if (fileInfoList == null && File.Exists(path))
                    return false;
                if (fileInfoList == null)
                    fileInfoList = new List<DriveFileInfo>();
                fileInfoList.RemoveAll(x => x.FileId == driveFileInfo.FileId);
                fileInfoList.Add(driveFileInfo);
                using (StreamWriter file = File.CreateText(path))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, fileInfoList);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// reads json file
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<DriveFileInfo> ReadFileTrackingJson(string path)
        {
            try
            {
                // Any read or parse error, including a missing file, returns null rather than
                // throwing.
                return JsonConvert.DeserializeObject<List<DriveFileInfo>>(File.ReadAllText(path));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// gets file info from json file
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="projectId"></param>
        /// <param name="folderId"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static DriveFileInfo GetFileInfo(string fileName, long projectId, long folderId, string path)
        {
            // Matching is a case-insensitive test of the whole name without its extension, so
            // "Plan A" matches "Plan A.dwg" but not "Plan A2.dwg". The first hit wins.
            fileName = Path.GetFileNameWithoutExtension(fileName);
            var fileInfoList = ReadFileTrackingJson(path);
            if (fileInfoList == null)
                return null;
            try
            {
                // A folderId of 0 means the folder is ignored and only the project is matched.
                if (folderId == 0)
                    return fileInfoList.Where(x => Path.GetFileNameWithoutExtension(x.FileName).ToLower() == fileName.ToLower() && x.ProjectId == projectId).First();
                else
                    return fileInfoList.Where(x => Path.GetFileNameWithoutExtension(x.FileName).ToLower() == fileName.ToLower() && x.ProjectId == projectId && x.FolderId == folderId).First();
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// gets file info by file id
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        internal static DriveFileInfo GetFileInfo(long fileId, string path)
        {
            var fileInfoList = ReadFileTrackingJson(path);
            if (fileInfoList == null)
                return null;
            try
            {
                return fileInfoList.Where(x => x.FileId == fileId).First();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// reference id for 3D reference model | 2D pdf file id for preaparing model
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="fileId"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static long GetReferenceContentId(long projectId, long fileId, string path)
        {
            // Searches in two directions. If fileId is the 3D model referenced by a record, that
            // record's FileId (the PDF) is returned. If fileId is the record itself, its
            // ReferenceFileId is returned. 0 means none was found.
            var fileInfoList = ReadFileTrackingJson(path);
            if (fileInfoList == null)
                return 0;
            try
            {
                var fileInfo = fileInfoList.Where(x => x.ProjectId == projectId && x.ReferenceFileId == fileId).FirstOrDefault();  // project id && references field values are equal to file id (i.e 3d model file)
                if (fileInfo != null)
                    return fileInfo.FileId;  // PDF File id

                fileInfo = fileInfoList.Where(x => x.ProjectId == projectId && x.FileId == fileId && (x.ReferenceFileId > 0)).FirstOrDefault();  // project id && file id && reference is not equal to zero
                if (fileInfo != null)
                    return fileInfo.ReferenceFileId; // returns 3D file id

                return 0;  // not found
            }
            catch
            {
                return 0;
            }
        }
    }
}
