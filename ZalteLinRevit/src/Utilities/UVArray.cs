/*
 * Converts a list of XYZ points once, at construction, into a private list of UV values via TOUV,
 * exposed read-only by index and count.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace ZalteLinRevit.Utilities
{
    public class UVArray
    {
        private List<UV> arrayPoints;

        public UVArray(List<XYZ> XYZArray)
        {
            arrayPoints = new List<UV>();
            foreach (XYZ xyz in XYZArray)
            {
                arrayPoints.Add(xyz.TOUV());
            }
        }
        public UV this[int i]
        {
            get { return arrayPoints[i]; }
        }
        public int Size
        {
            get { return arrayPoints.Count; }
        }
    }

}
