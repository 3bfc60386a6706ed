using Newtonsoft.Json;

namespace IxraTor
{
    /// <summary>
    ///  for tracking the sheet and levels
    /// </summary>
    public class SheetLevelMapping
    {
        public long SheetId { get; set; }
        public long LevelId { get; set; }
        public string LevelText { get; set; }
        public string SheetText { get; set; }
        /// <summary>
        /// Excluded from JSON; it only names a screen control.
        /// </summary>
        [JsonIgnore]  // the sheet's control on screen; not stored
        public string SheetControlName { get; set; }
        public string FileName { get; set; }
        [JsonIgnore]
        public string FilePath { get; set; }
    }
}
