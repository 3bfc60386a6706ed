// Stand-in for the BIM host's API (Autodesk.Revit.DB): only the members this program calls,
// over a plain in-memory model. Not the host's own code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static XYZ BasisX { get; } = new XYZ(1, 0, 0);
        public static XYZ BasisY { get; } = new XYZ(0, 1, 0);
        public static XYZ BasisZ { get; } = new XYZ(0, 0, 1);
        public double DotProduct(XYZ other) => X * other.X + Y * other.Y + Z * other.Z;
        public double GetLength() => Math.Sqrt(DotProduct(this));
        public static XYZ operator +(XYZ a, XYZ b) => new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static XYZ operator -(XYZ a, XYZ b) => new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static XYZ operator *(double k, XYZ a) => new XYZ(k * a.X, k * a.Y, k * a.Z);
        public static XYZ operator *(XYZ a, double k) => k * a;
    }

    public class ElementId
    {
        public ElementId(int value) { IntegerValue = value; }
        public int IntegerValue { get; }
        public override bool Equals(object obj) => obj is ElementId other && other.IntegerValue == IntegerValue;
        public override int GetHashCode() => IntegerValue;
    }

    /// <summary>An element of the model: its id, whether it is a type, and its bounding box.</summary>
    public class Element
    {
        public ElementId Id { get; set; }
        public bool IsElementType { get; set; }
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
    }

    public class Document
    {
        public List<Element> Elements { get; } = new List<Element>();
    }

    public class ProjectPosition
    {
    }

    public class Outline
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint) { MinimumPoint = minimumPoint; MaximumPoint = maximumPoint; }
        public XYZ MinimumPoint { get; }
        public XYZ MaximumPoint { get; }
    }

    public abstract class ElementFilter
    {
        public abstract bool PassesFilter(Element element);
    }

    public class BoundingBoxIntersectsFilter : ElementFilter
    {
        private readonly Outline outline;
        public BoundingBoxIntersectsFilter(Outline outline) { this.outline = outline; }

        public override bool PassesFilter(Element e) =>
            e.Min != null && e.Max != null
            && e.Min.X <= outline.MaximumPoint.X && e.Max.X >= outline.MinimumPoint.X
            && e.Min.Y <= outline.MaximumPoint.Y && e.Max.Y >= outline.MinimumPoint.Y
            && e.Min.Z <= outline.MaximumPoint.Z && e.Max.Z >= outline.MinimumPoint.Z;
    }

    public class FilteredElementCollector
    {
        private IEnumerable<Element> elements;

        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds)
        {
            elements = document.Elements.Where(e => elementIds.Contains(e.Id));
        }

        public FilteredElementCollector WhereElementIsNotElementType()
        {
            elements = elements.Where(e => !e.IsElementType);
            return this;
        }

        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            elements = elements.Where(filter.PassesFilter);
            return this;
        }

        public ICollection<ElementId> ToElementIds() => elements.Select(e => e.Id).ToList();
    }
}
