using Autodesk.Revit.DB;
using IxraTor.Classes;
using System.Collections.Generic;

namespace ZalteLinRevit.Utilities
{
    /// <summary>
    /// A room or area with its outline, its extruded solid and the elements that solid meets.
    /// </summary>
    internal class SpatialElementInfo
    {
        public int SpatialId { get; set; }
        public SpatialElement spatialElement { get; set; }
        public Polygon polygon { get; set; }
        public Solid spatialGeometry { get; set; }
        public List<Element> IntersectedElements { get; set; }
        public List<SpatialElementInfo> ChildrenElements { get; set; }
    }
}
