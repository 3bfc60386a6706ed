/*
 * Widens a Revit bounding box in place so that it also encloses a second box.
 */
using Autodesk.Revit.DB;
using System;

namespace ZalteLinRevit.Utilities
{
    internal static class JtBoundingBoxXyzExtensionMethods
    {
        /// <summary>
        /// Grows the box to hold the other one too.
        /// </summary>
        public static void ExpandToContain(this BoundingBoxXYZ bb, BoundingBoxXYZ other)
        {
            // Each axis is compared on its own, so mins (0,5,0) and (2,1,-3) give (0,1,-3).
            bb.Min = new XYZ(Math.Min(bb.Min.X, other.Min.X), Math.Min(bb.Min.Y, other.Min.Y), Math.Min(bb.Min.Z, other.Min.Z));
            bb.Max = new XYZ(Math.Max(bb.Max.X, other.Max.X), Math.Max(bb.Max.Y, other.Max.Y), Math.Max(bb.Max.Z, other.Max.Z));
        }
    }
}
