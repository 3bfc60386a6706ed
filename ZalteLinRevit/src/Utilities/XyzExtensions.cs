using Autodesk.Revit.DB;

namespace ZalteLinRevit.Utilities
{
    internal static class XyzExtensions
    {
        /// <summary>
        /// The point on the XY plane.
        /// </summary>
        public static UV TOUV(this XYZ point)
        {
            return new UV(point.X, point.Y);
        }
    }
}
