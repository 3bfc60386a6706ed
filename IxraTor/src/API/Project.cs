/*
 * Groups a project's numeric id, string UId, name and navigation URL.
 */
namespace IxraTor.API
{
    public class Project
    {
        public long ProjectId { get; set; }
        public string ProjectUId { get; set; }
        public string ProjectName { get; set; }
        public string NavigateURL { get; set; }
    }
}
