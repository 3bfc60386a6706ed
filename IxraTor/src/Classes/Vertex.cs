using Newtonsoft.Json;

namespace IxraTor.Classes
{
    /// <summary>
    /// Vertex
    /// </summary>
    public class Vertex
    {
        /// <summary>
        /// X
        /// </summary>
        [JsonProperty("xCoord")]
        public double XCoord { get; set; }

        /// <summary>
        /// Y
        /// </summary>
        [JsonProperty("yCoord")]
        public double YCoord { get; set; }

        /// <summary>
        /// Z
        /// </summary>
        [JsonProperty("zCoord")]
        public double ZCoord { get; set; }
    }
}
