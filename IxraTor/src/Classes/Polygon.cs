using Newtonsoft.Json;
using System.Collections.Generic;

namespace IxraTor.Classes
{
    /// <summary>
    /// Polygon
    /// </summary>
    public class Polygon
    {
        /// <summary>
        /// id
        /// </summary>
        [JsonProperty("Id")]
        public string Id { get; set; }

        /// <summary>
        /// vertexes
        /// </summary>
        [JsonProperty("Vertexes")]
        public List<Vertex> Vertexes { get; set; }

        /// <summary>
        /// status 
        /// </summary>
        [JsonProperty("Status")]
        public string Status { get; set; }
    }
}
