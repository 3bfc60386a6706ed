/*
 * Maps an item record from JSON (id, file name and type, folder, md5 and reference content id)
 * onto properties through Newtonsoft attributes.
 */
using Newtonsoft.Json;
using System;

namespace IxraTor.API
{
    public class ItemDetails
    {
        /// <summary>
        /// The property name is lower case, but the attribute maps it to the JSON "id" key either
        /// way.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public long id { get; set; }
        [JsonProperty(PropertyName = "fileName")]
        public string FileName { get; set; }
        [JsonProperty(PropertyName = "fileType")]
        public string FileType { get; set; }
        /// <summary>
        /// FolderId and RefContentId are nullable, so absent values stay null.
        /// </summary>
        [JsonProperty(PropertyName = "folderId")]
        public long? FolderId { get; set; }
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }
        [JsonProperty(PropertyName = "md5")]
        public string MD5 { get; set; }
        [JsonProperty(PropertyName = "refContentId")]
        public long? RefContentId { get; set; }
    }
}
