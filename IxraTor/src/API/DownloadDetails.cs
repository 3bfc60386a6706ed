/*
 * Maps a JSON object with id, downloadUrl and md5 fields onto typed properties through Newtonsoft
 * attributes.
 */
using Newtonsoft.Json;

namespace IxraTor.API
{
    public class DownloadDetails
    {
        [JsonProperty(PropertyName = "id")]
        public long Id { get; set; }
        [JsonProperty(PropertyName = "downloadUrl")]
        public string DownloadUrl { get; set; }
        [JsonProperty(PropertyName = "md5")]
        public string MD5 { get; set; }
    }
}
