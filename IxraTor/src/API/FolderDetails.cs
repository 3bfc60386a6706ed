/*
 * Maps a folder record from JSON onto typed properties through Newtonsoft attributes, covering
 * parent links, counts, flags, authors, timestamps and permissions. Most numeric and boolean
 * members are nullable, so a field absent from the JSON stays null instead of becoming 0 or false,
 * which lets callers tell a missing value from a false one. CreatedBy and ModifiedBy nest the User
 * type.
 */
using Newtonsoft.Json;

namespace IxraTor.API
{
    public class FolderDetails
    {
        [JsonProperty(PropertyName = "parentId")]
        public long? ParentId { get; set; }

        [JsonProperty(PropertyName = "parentUId")]
        public string ParentUId { get; set; }

        [JsonProperty(PropertyName = "folderUId")]
        public string FolderUId { get; set; }

        /// <summary>
        /// Leaf is a plain bool, so a missing leaf field reads as false, unlike the nullable flags
        /// below.
        /// </summary>
        [JsonProperty(PropertyName = "leaf")]
        public bool Leaf { get; set; }

        /// <summary>
        /// Children arrives as a single string here, not as a nested list of folders.
        /// </summary>
        [JsonProperty(PropertyName = "children")]
        public string Children { get; set; }

        [JsonProperty(PropertyName = "fileCategory")]
        public string FileCategory { get; set; }

        [JsonProperty(PropertyName = "isFolder")]
        public bool? IsFolder { get; set; }

        [JsonProperty(PropertyName = "itemCount")]
        public int? ItemCount { get; set; }

        [JsonProperty(PropertyName = "folderCount")]
        public int? FolderCount { get; set; }

        [JsonProperty(PropertyName = "priority")]
        public int? Priority { get; set; }

        [JsonProperty(PropertyName = "filesCount")]
        public int? FilesCount { get; set; }

        [JsonProperty(PropertyName = "isSystem")]
        public bool? IsSystem { get; set; }

        [JsonProperty(PropertyName = "isHidden")]
        public bool? IsHidden { get; set; }

        [JsonProperty(PropertyName = "isAppFolder")]
        public bool? IsAppFolder { get; set; }

        [JsonProperty(PropertyName = "projectId")]
        public long? ProjectId { get; set; }

        /// <summary>
        /// Id is nullable here, unlike the non-nullable long Id of DownloadDetails.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public long? Id { get; set; }
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "path")]
        public string Path { get; set; }

        [JsonProperty(PropertyName = "createdBy")]
        public User CreatedBy { get; set; }

        [JsonProperty(PropertyName = "modifiedBy")]
        public User ModifiedBy { get; set; }

        /// <summary>
        /// Both timestamps are kept as the raw JSON strings; no date parsing happens in this class.
        /// </summary>
        [JsonProperty(PropertyName = "createdOn")]
        public string CreatedOn { get; set; }

        [JsonProperty(PropertyName = "modifiedOn")]
        public string ModifiedOn { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "folderType")]
        public string FolderType { get; set; }

        [JsonProperty(PropertyName = "isOwner")]
        public bool? IsOwner { get; set; }

        [JsonProperty(PropertyName = "canView")]
        public bool? CanView { get; set; }

        [JsonProperty(PropertyName = "canEdit")]
        public bool? CanEdit { get; set; }

        [JsonProperty(PropertyName = "canManage")]
        public bool? CanManage { get; set; }

        /// <summary>
        /// ZalteLinId is typed as a nullable bool, not as an id number.
        /// </summary>
        [JsonProperty(PropertyName = "zalteLinId")]
        public bool? ZalteLinId { get; set; }

        [JsonProperty(PropertyName = "zalteLinIcon")]
        public string ZalteLinIcon { get; set; }
    }
}
