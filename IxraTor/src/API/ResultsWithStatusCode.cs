using Newtonsoft.Json;
using IxraTor.Enums;

namespace IxraTor.API
{
    /// <summary>
    /// Returns Api returns
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ResultsWithStatusCode<T>
    {
        /// <summary>
        /// Data starts as default(T), which is null for reference types, and Message starts empty,
        /// so a response without these keys leaves these values unchanged.
        /// </summary>
        public ResultsWithStatusCode()
        {
            this.Data = default(T);
            this.Message = string.Empty;
        }
        /// <summary>
        /// Returns status code
        /// </summary>
        [JsonProperty("status")]
        public StatusCode Status { get; set; }

        /// <summary>
        /// Api return data
        /// </summary>
        [JsonProperty("data")]
        public T Data { get; set; }

        /// <summary>
        /// Returns message
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
