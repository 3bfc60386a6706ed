/*
 * Wraps a JSON reply with message, values and success fields; the constructor starts Values at the
 * default of T and Message as an empty string rather than null.
 */
using Newtonsoft.Json;

namespace IxraTor.API
{
    public class ValuesResultSet<T>
    {
        public ValuesResultSet()
        {
            this.Values = default(T);
            this.Message = string.Empty;
        }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("values")]
        public T Values { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }
    }
}
