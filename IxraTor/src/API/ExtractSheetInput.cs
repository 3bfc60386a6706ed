/*
 * Adds a SplitDocument flag and a drawing folder id and name to everything SaveInfo carries.
 */
namespace IxraTor.API
{
    public class ExtractSheetInput : SaveInfo
    {
        public bool SplitDocument { get; set; }
        public string DrawingFolderId { get; set; }
        public string DrawingFolderName { get; set; }
    }
}
