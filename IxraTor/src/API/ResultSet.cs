using Newtonsoft.Json;
using IxraTor.Enums;

namespace IxraTor.API
{
    /// <summary>
    /// API's return data based on typeof T
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ResultSet<T>
    {
        /// <summary>
        /// Items starts as default(T), StatusMessage starts empty and TotalCount starts at 0, so
        /// any key missing from the response keeps these values.
        /// </summary>
        public ResultSet()
        {
            this.Items = default(T);
            this.StatusMessage = string.Empty;
            this.TotalCount = 0;
        }
        /// <summary>
        /// API return status code
        /// </summary>
        [JsonProperty("StatusCode")]
        public StatusCode StatusCode { get; set; }

        /// <summary>
        /// API data
        /// </summary>
        [JsonProperty("Items")]
        public T Items { get; set; }

        /// <summary>
        /// Retruns API success/error message
        /// </summary>
        [JsonProperty("StatusMessage")]
        public string StatusMessage { get; set; }

        /// <summary>
        /// Returns total count based on filters
        /// </summary>
        [JsonProperty("TotalCount")]
        public int TotalCount { get; set; }
    }
}
