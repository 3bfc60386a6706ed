/*
 * Maps a JSON user object (id, first and last name, uniqueId, userImage, companyName) through
 * Newtonsoft attributes; FolderDetails uses it for CreatedBy and ModifiedBy. Id is nullable, so a
 * missing id reads as null.
 */
using Newtonsoft.Json;

namespace IxraTor.API
{
    public class User
    {
        [JsonProperty(PropertyName = "id")]
        public long? Id { get; set; }

        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "uniqueId")]
        public string UniqueId { get; set; }

        [JsonProperty(PropertyName = "userImage")]
        public string UserImage { get; set; }

        [JsonProperty(PropertyName = "companyName")]
        public string CompanyName { get; set; }
    }
}
