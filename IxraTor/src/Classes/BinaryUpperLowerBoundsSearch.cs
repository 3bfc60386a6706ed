using Autodesk.Revit.DB;
using IxraTor.Extension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxraTor.Classes
{
    /// <summary>
    /// Narrows the extent of elements along one axis by halving the interval until it is within
    /// tolerance. Each step runs one bounding-box query against the document.
    /// </summary>
    public class BinaryUpperLowerBoundsSearch
    {
        private Document doc;
        public enum Direction { X, Y, Z };
        private double tolerance;
        private XYZ min;
        private XYZ max;

        private XYZ direction;

        public BinaryUpperLowerBoundsSearch(Document document, double precision)
        {
            doc = document;
            tolerance = precision;
        }

        /// <summary>
        /// Gets lower and upper boundaries of the elements along the given axis
        /// </summary>
        /// <param name="minPoint"></param>
        /// <param name="maxPoint"></param>
        /// <param name="elements"></param>
        /// <param name="axis"></param>
        /// <returns></returns>
        public XYZ[] GetBoundaries(XYZ minPoint, XYZ maxPoint, ICollection<ElementId> elements, Direction axis)
        {
            switch (axis)
            {
                case Direction.X:
                    direction = XYZ.BasisX;
                    break;
                case Direction.Y:
                    direction = XYZ.BasisY;
                    break;
                case Direction.Z:
                    direction = XYZ.BasisZ;
                    break;
            }
            // The start and end coordinates along the axis. The parts on the other axes are kept
            // in min and max, so outlines keep their full width off-axis.
            double start = minPoint.Projection(direction);
            double end = maxPoint.Projection(direction);

            min = minPoint - start * direction;
            max = maxPoint - end * direction;
            double[] range = UpperLower(start, end, elements);

            // Example: along X from 0 to 10, a result of {2,7} gives min moved to x=2 and max
            // moved to x=7.
            return new XYZ[] { range[0] * direction + min, range[1] * direction + max };
        }

        /// <summary>
        /// Receives the elements within the input segment
        /// </summary>
        /// <param name="lower"></param>
        /// <param name="upper"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        private ICollection<ElementId> IsContainsElements(double lower, double upper, ICollection<ElementId> ids)
        {
            var outline = new Outline(min + direction * (lower), max + direction * (upper));
            // Only elements already found in the parent segment are searched, so each step shrinks
            // the candidate set.
            return new FilteredElementCollector(doc, ids).WhereElementIsNotElementType().WherePasses(new BoundingBoxIntersectsFilter(outline)).ToElementIds();
        }

        /// <summary>
        /// Divides the segment and receives information about segments that contains elements
        /// </summary>
        /// <param name="lower"></param>
        /// <param name="upper"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        private double[] UpperLower(double lower, double upper, ICollection<ElementId> ids)
        {
            // Elements with no extent on the axis seldom fill both halves, so the search also
            // stops once the segment is within tolerance.
            if (IsInTolerance(lower, upper)) return new double[] { lower, upper };
            var mid = Midpoint(lower, upper);
            var downIds = IsContainsElements(lower, mid, ids);
            bool contOne = downIds.Any();
            var upIds = IsContainsElements(mid, upper, ids);
            bool contTwo = upIds.Any();

            // When both halves hold elements, the lower edge lies in the lower half and the upper
            // edge in the upper half, so each can be refined on its own.
            if (contOne & contTwo) return new double[] { Lower(lower, mid, downIds), Upper(mid, upper, upIds) };
            else if (contOne && !contTwo) return UpperLower(lower, mid, downIds);
            else if (!contOne & contTwo) return UpperLower(mid, upper, upIds);
            else throw new ArgumentException("Segment is not contains elements. Try to make initial boundaries wider", "lower, upper");
        }

        /// <summary>
        /// Searches the lower bound to precision
        /// </summary>
        /// <param name="lower"></param>
        /// <param name="upper"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        private double Lower(double lower, double upper, ICollection<ElementId> ids)
        {
            // Stops once the width is within tolerance. The returned bound can lie up to that
            // tolerance below the true edge.
            if (IsInTolerance(lower, upper)) return lower;
            else
            {
                var mid = Midpoint(lower, upper);
                var downIds = IsContainsElements(lower, mid, ids);
                bool contOne = downIds.Any();

                // Searching the empty upper half keeps the full id set, because the lower half
                // held nothing.
                if (contOne) return Lower(lower, mid, downIds);
                else return Lower(mid, upper, ids);
            }
        }

        /// <summary>
        /// Searches the upper bound to precision
        /// </summary>
        /// <param name="lower"></param>
        /// <param name="upper"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        private double Upper(double lower, double upper, ICollection<ElementId> ids)
        {
            if (IsInTolerance(lower, upper)) return upper;
            else
            {
                var mid = Midpoint(lower, upper);
                var upIds = IsContainsElements(mid, upper, ids);
                bool contOne = upIds.Any();

                if (contOne) return Upper(mid, upper, upIds);
                else return Upper(lower, mid, ids);
            }
        }

        private double Midpoint(double lower, double upper) => lower + (0.5 * (upper - lower));
        /// <summary>
        /// A tolerance of zero or less never ends the recursion, so it needs to be positive.
        /// </summary>
        private bool IsInTolerance(double lower, double upper) => upper - lower <= tolerance;
    }
}
