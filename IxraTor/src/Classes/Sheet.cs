using Newtonsoft.Json;

namespace IxraTor.Classes
{
    /// <summary>
    /// Sheet
    /// </summary>
    public class Sheet
    {
        /// <summary>
        /// Id
        /// </summary>
        [JsonProperty("Id")]
        public string Id { get; set; }

        /// <summary>
        /// Text
        /// </summary>
        [JsonProperty("Text")]
        public string Text { get; set; }

        /// <summary>
        /// path
        /// </summary>
        [JsonProperty("Path")]
        public string Path { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [JsonProperty("Status")]
        public string Status { get; set; }
    }
}
