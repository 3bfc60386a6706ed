using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace ZalteLinRevit.Utilities
{
    /// <summary>
    /// Outline points of rooms and areas.
    /// </summary>
    internal static class PointInPolyExtensions
    {
        /// <summary>
        /// The start points of the outer boundary's segments, in order; empty when unbounded.
        /// </summary>
        public static List<XYZ> MaakPuntArray(SpatialElement spatialElement)
        {
            IList<IList<BoundarySegment>> boundaries = spatialElement?.GetBoundarySegments(new SpatialElementBoundaryOptions());
            if (boundaries == null || boundaries.Count == 0)
                return new List<XYZ>();
            return boundaries[0].Select(segment => segment.GetCurve().GetEndPoint(0)).ToList();
        }
    }
}
