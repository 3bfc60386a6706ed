/*
 * Pairs a target folder id with a file name, both plain strings.
 */
namespace IxraTor.API
{
    public class FileSaveAs
    {
        public string folderId { get; set; }
        public string fileName { get; set; }
    }
}
