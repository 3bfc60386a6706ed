/*
 * Collects the inputs for saving a file: content id, names, session, project, folder, several
 * option flags and an optional reference content id.
 */
namespace IxraTor.API
{
    public class SaveInfo
    {
        public long ContentId { get; set; }
        public string FileName { get; set; }
        public string SessionId { get; set; }
        public Project Project { get; set; }
        public string Filelocation { get; set; }
        public string FolderId { get; set; }
        /// <summary>
        /// OverWrite starts true while every Is flag starts false, so a fresh instance overwrites
        /// unless told otherwise.
        /// </summary>
        public bool OverWrite { get; set; } = true;
        public bool IsCreateLocation { get; set; } = false;
        public bool IsExtract2DSheets { get; set; } = false;
        public bool IsOverlayLocation { get; set; } = false;
        public long? RefContentId { get; set; }
        public bool IsRerun { get; set; } = false;
        public bool IsRevision { get; set; } = false;
        public string FileExtention { get; set; }

        public string FolderName { get; set; }
    }
}
