using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IxraTor.Classes
{
    /// <summary>
    /// Settings
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// zaltelin file id
        /// </summary>
        public long ZalteLinFileId { get; set; }

        /// <summary>
        /// Is location hierarchy checked
        /// </summary>
        public bool IsLocationHierarchyChecked { get; set; }

        /// <summary>
        /// Is overlay hierarchy checked
        /// </summary>
        public bool IsOverlayChecked { get; set; }

        /// <summary>
        /// Is revision checked
        /// </summary>
        public bool IsRevisionChecked { get; set; }

        /// <summary>
        /// Folder id
        /// </summary>
        public string FolderId { get; set; }

        /// <summary>
        /// Is Include all sheet checked
        /// </summary>
        public bool IsIncludeAllSheetChecked { get; set; }

        /// <summary>
        /// SheetLevelMappings
        /// </summary>
        public List<SheetLevelMapping> SheetLevelMappings { get; set; }

        /// <summary>
        /// Save settings to json file
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="settingPath"> Folder location </param>
        public static void SaveSettings(Settings settings, string settingPath)
        {
            //write string to file
            string pathString = Path.Combine(settingPath, settings.ZalteLinFileId.ToString() + ".json");
            // Any read or write failure is ignored, so a failed save gives no sign to the caller.
            try
            {
                // The file name is the file id, so each file holds a list that should contain at
                // most one entry with that id.
                var settingsList = ReadSettingJson(pathString);
                if (settingsList != null)
                {
                    //Remove existing config
                    settingsList.RemoveAll(x => x.ZalteLinFileId == settings.ZalteLinFileId);
                }
                else
                {
                    settingsList = new List<Settings>();
                }
                // The new settings replace any earlier entry with the same id instead of being
                // merged with it.
                settingsList.Add(settings);

                // File.CreateText truncates an existing file, so the whole list is rewritten on
                // every save.
                using (StreamWriter sw = File.CreateText(pathString))
                {
                    var serializer = new JsonSerializer();
                    serializer.Serialize(sw, settingsList);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get Settings
        /// </summary>
        /// <param name="path"> folder location </param>
        /// <param name="zalteLinFileId"></param>
        /// <returns></returns>
        public static Settings GetSettings(long zalteLinFileId, string path)
        {
            // The same "<id>.json" naming as SaveSettings must be kept or saved settings will not
            // be found; for example id 42 reads "42.json" in the given folder.
            var pathString = Path.Combine(path, zalteLinFileId.ToString() + ".json");

            var settingsList = ReadSettingJson(pathString);

            if (settingsList != null)
            {
                // The result is null when the file is missing, unreadable, or contains no entry
                // with this id.
                return settingsList.Where(x => x.ZalteLinFileId == zalteLinFileId).FirstOrDefault();
            }
            return null;

        }

        private static List<Settings> ReadSettingJson(string path)
        {
            try
            {
                // A missing file or invalid JSON returns null instead of throwing, and callers
                // treat that the same as having no settings.
                return JsonConvert.DeserializeObject<List<Settings>>(File.ReadAllText(path));
            }
            catch
            {
                return null;
            }
        }
    }
}
