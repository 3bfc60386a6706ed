/*
 * Gives the scalar projection of one vector onto another's direction.
 */
using Autodesk.Revit.DB;

namespace IxraTor.Extension
{
    public static class PointExt
    {
        public static double Projection(this XYZ vector, XYZ other) => vector.DotProduct(other) / other.GetLength();
    }
}
