namespace IxraTor
{
    /// <summary>
    /// sheets info
    /// </summary>
    public class SheetsInfo
    {
        /// <summary>
        /// sheet id
        /// </summary>
        public long SheetId { get; set; }

        /// <summary>
        /// sheet name
        /// </summary>
        public string SheetName { get; set; }

        /// <summary>
        /// sheet type
        /// </summary>
        public string SheetType { get; set; }
    }
}
