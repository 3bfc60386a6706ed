using System.Collections.Generic;

namespace IxraTor.Classes
{
    /// <summary>
    /// hierarchy response
    /// </summary>
    public class HierarchyResponse
    {
        /// <summary>
        /// message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// is success
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// item Id
        /// </summary>
        public string ItemId { get; set; }

        /// <summary>
        /// children
        /// </summary>
        public List<Hierarchy> Children { get; set; }

        /// <summary>
        /// Bimplot details
        /// </summary>
        public BIMPlotDetails BIMFootPrint { get; set; }
    }
}
