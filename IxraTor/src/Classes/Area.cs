/*
 * Holds one area as a tree node: id, name, IFC GUID, boundary points, child areas and status.
 */
using Autodesk.Revit.DB;
using IxraTor.Enums;
using System.Collections.Generic;

namespace IxraTor.Classes
{
    public class Area
    {
        public long AreaId { get; set; } = 0;

        public string AreaName { get; set; }

        public string IfcGuid { get; set; }

        public List<XYZ> Vertices { get; set; } = null;

        /// <summary>
        /// Null, not empty, until set.
        /// </summary>
        public List<Area> Children { get; set; } = null;

        public NodeStatus Status { get; set; } = NodeStatus.None;
    }
}
