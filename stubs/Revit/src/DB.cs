// Stand-in for the BIM host's API (Autodesk.Revit.DB): only the members this program calls, written
// from those calls, over a plain in-memory model that Document reads from and writes to its own
// plain JSON model file (see Model.cs). Not the host's own code.
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static XYZ Zero { get; } = new XYZ(0, 0, 0);
        public static XYZ BasisX { get; } = new XYZ(1, 0, 0);
        public static XYZ BasisY { get; } = new XYZ(0, 1, 0);
        public static XYZ BasisZ { get; } = new XYZ(0, 0, 1);
        public double DotProduct(XYZ other) => X * other.X + Y * other.Y + Z * other.Z;
        public double GetLength() => Math.Sqrt(DotProduct(this));
        public double DistanceTo(XYZ other) => (this - other).GetLength();
        public static XYZ operator +(XYZ a, XYZ b) => new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static XYZ operator -(XYZ a, XYZ b) => new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static XYZ operator *(double k, XYZ a) => new XYZ(k * a.X, k * a.Y, k * a.Z);
        public static XYZ operator *(XYZ a, double k) => k * a;
    }

    public class UV
    {
        public UV(double u, double v) { U = u; V = v; }
        public double U { get; }
        public double V { get; }
    }

    public class ElementId
    {
        public static ElementId InvalidElementId { get; } = new ElementId(-1);
        public ElementId(int value) { IntegerValue = value; }
        public int IntegerValue { get; }
        public override bool Equals(object obj) => obj is ElementId other && other.IntegerValue == IntegerValue;
        public override int GetHashCode() => IntegerValue;
        public static bool operator ==(ElementId a, ElementId b) => Equals(a, b);
        public static bool operator !=(ElementId a, ElementId b) => !Equals(a, b);
    }

    /// <summary>Category ids of this stand-in; a category named in the model file has one of these or its own.</summary>
    public enum BuiltInCategory
    {
        OST_Levels = -1001, OST_Rooms = -1002, OST_Areas = -1003, OST_Views = -1004, OST_Sheets = -1005,
        OST_Lines = -1006, OST_CLines = -1007, OST_TitleBlocks = -1008
    }

    public enum BuiltInParameter { IFC_GUID, ROOM_NAME }

    public class Category
    {
        internal Category(string name, int id) { Name = name; Id = new ElementId(id); }
        public string Name { get; }
        public ElementId Id { get; }
    }

    public class Categories
    {
        private readonly Dictionary<string, Category> byName = new Dictionary<string, Category>();
        internal static readonly Dictionary<string, BuiltInCategory> Known = new Dictionary<string, BuiltInCategory>
        {
            ["Levels"] = BuiltInCategory.OST_Levels, ["Rooms"] = BuiltInCategory.OST_Rooms, ["Areas"] = BuiltInCategory.OST_Areas,
            ["Views"] = BuiltInCategory.OST_Views, ["Sheets"] = BuiltInCategory.OST_Sheets, ["Lines"] = BuiltInCategory.OST_Lines,
            ["Reference Lines"] = BuiltInCategory.OST_CLines, ["Title Blocks"] = BuiltInCategory.OST_TitleBlocks
        };

        internal Category Get(string name)
        {
            if (!byName.TryGetValue(name, out var category))
                byName[name] = category = new Category(name, Known.TryGetValue(name, out var id) ? (int)id : -2000 - byName.Count);
            return category;
        }

        public Category this[BuiltInCategory category] => Get(Known.First(k => k.Value == category).Key);
    }

    public enum StorageType { None, Integer, Double, String, ElementId }

    public class Definition
    {
        public string Name { get; internal set; }
    }

    /// <summary>A parameter from the model file: numbers are stored as Double, other text as String.</summary>
    public class Parameter
    {
        private readonly string value;
        internal Parameter(string name, string value) { Definition = new Definition { Name = name }; this.value = value; }
        public Definition Definition { get; }
        public bool HasValue => value != null;
        /// <summary>
        /// The storage type is inferred from the text here, so any value that parses as a number
        /// reports Double, unlike the host, where it is the parameter's declared type.
        /// </summary>
        public StorageType StorageType => double.TryParse(value, out _) ? StorageType.Double : StorageType.String;
        /// <summary>
        /// Returns the raw text for every parameter here, whereas the host returns null unless the
        /// parameter is stored as a string.
        /// </summary>
        public string AsString() => value;
        /// <summary>
        /// No unit formatting here: this is the raw text from the model file.
        /// </summary>
        public string AsValueString() => value;
        public double AsDouble() => double.TryParse(value, out var d) ? d : 0;
        public int AsInteger() => (int)AsDouble();
        public ElementId AsElementId() => new ElementId(AsInteger());
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
    }

    public class Element
    {
        internal ElementData Data;
        public Document Document { get; internal set; }
        public ElementId Id => new ElementId(Data.Id);
        public virtual string Name => Data.Name;
        public Category Category => Data.Category == null ? null : Document.Settings.Categories.Get(Data.Category);
        public ElementId LevelId => Data.LevelId.HasValue ? new ElementId(Data.LevelId.Value) : ElementId.InvalidElementId;
        internal bool IsElementType => Data.IsType;
        internal bool IsViewIndependent => !Data.OwnerViewId.HasValue;

        public IEnumerable<Parameter> Parameters =>
            (Data.Parameters ?? new Dictionary<string, string>()).Select(p => new Parameter(p.Key, p.Value));

        public Parameter get_Parameter(BuiltInParameter parameter)
        {
            if (parameter == BuiltInParameter.IFC_GUID)
                return Data.IfcGuid == null ? null : new Parameter("IfcGUID", Data.IfcGuid);
            // Every built-in parameter other than IFC_GUID gives the element's name on spatial
            // elements and null on anything else.
            return this is SpatialElement ? new Parameter("Name", Data.Name) : null;
        }

        /// <summary>
        /// The view argument is ignored here: the box always comes from the model file's stored
        /// corners.
        /// </summary>
        public virtual BoundingBoxXYZ get_BoundingBox(View view) =>
            Data.Min == null || Data.Max == null ? null : new BoundingBoxXYZ { Min = ToXyz(Data.Min), Max = ToXyz(Data.Max) };

        internal static XYZ ToXyz(double[] p) => new XYZ(p[0], p[1], p.Length > 2 ? p[2] : 0);
    }

    public class Level : Element
    {
        public double Elevation => Data.Elevation;
    }

    public class SpatialElement : Element
    {
        public string Number => Data.Number;
        internal double Bottom => Document.GetElement(LevelId) is Level level ? level.Elevation : 0;

        /// <summary>The area enclosed by the outline (shoelace formula); 0 for an unplaced one.</summary>
        public double Area
        {
            get
            {
                var p = Data.Outline ?? new List<double[]>();
                return Math.Abs(Enumerable.Range(0, p.Count).Sum(i => p[i][0] * p[(i + 1) % p.Count][1] - p[(i + 1) % p.Count][0] * p[i][1])) / 2;
            }
        }

        /// <summary>One loop of lines along the outline, at the level's elevation.</summary>
        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options)
        {
            var p = (Data.Outline ?? new List<double[]>()).Select(q => new XYZ(q[0], q[1], Bottom)).ToList();
            if (p.Count < 3)
                return new List<IList<BoundarySegment>>();
            return new List<IList<BoundarySegment>> { p.Select((q, i) => new BoundarySegment(new Line(q, p[(i + 1) % p.Count]))).ToList() };
        }

        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            if (Data.Outline == null || Data.Outline.Count == 0)
                return base.get_BoundingBox(view);
            return new BoundingBoxXYZ
            {
                Min = new XYZ(Data.Outline.Min(q => q[0]), Data.Outline.Min(q => q[1]), Bottom),
                Max = new XYZ(Data.Outline.Max(q => q[0]), Data.Outline.Max(q => q[1]), Bottom + Data.Height)
            };
        }
    }

    public class Area : SpatialElement
    {
    }

    public enum ViewType { FloorPlan, CeilingPlan, Section, ThreeD, DrawingSheet, Schedule }

    public class View : Element
    {
        public ViewType ViewType => this is ViewSheet ? ViewType.DrawingSheet : (ViewType)Enum.Parse(typeof(ViewType), Data.ViewType ?? "FloorPlan");
        public bool CanBePrinted => Data.CanBePrinted;
        public int Scale => Data.Scale;
    }

    public class ViewSheet : View
    {
        public string SheetNumber => Data.Number;
    }

    public class FamilyInstance : Element
    {
    }

    public class BasePoint : Element
    {
        public XYZ Position { get; private set; }
        /// <summary>
        /// Builds a new element with no data behind it, so only Position is usable: reading its Id
        /// or Name throws NullReferenceException, unlike the host's real base point element.
        /// </summary>
        public static BasePoint GetProjectBasePoint(Document document) => new BasePoint { Position = document.Model.BasePoint == null ? XYZ.Zero : ToXyz(document.Model.BasePoint) };
    }

    public class ProjectPosition
    {
        public double EastWest { get; set; }
        public double NorthSouth { get; set; }
        public double Elevation { get; set; }
        public double Angle { get; set; }
    }

    public class ProjectLocation
    {
        internal ProjectPosition Position = new ProjectPosition();
        /// <summary>
        /// The point is ignored here: the same stored position comes back for any point, whereas
        /// the host computes the position at that point.
        /// </summary>
        public ProjectPosition GetProjectPosition(XYZ point) => Position;
    }

    public class SiteLocation
    {
        public double Elevation { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string PlaceName { get; set; }
        public double TimeZone { get; set; }
        public string WeatherStationName { get; set; }
    }

    public class Settings
    {
        public Categories Categories { get; } = new Categories();
    }

    public abstract class Curve
    {
        public abstract XYZ GetEndPoint(int index);
    }

    public class Line : Curve
    {
        private readonly XYZ start, end;
        internal Line(XYZ start, XYZ end) { this.start = start; this.end = end; }
        public override XYZ GetEndPoint(int index) => index == 0 ? start : end;
    }

    public class BoundarySegment
    {
        private readonly Curve curve;
        internal BoundarySegment(Curve curve) { this.curve = curve; }
        public Curve GetCurve() => curve;
    }

    public class SpatialElementBoundaryOptions
    {
    }

    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> curves;
        private CurveLoop(List<Curve> curves) { this.curves = curves; }

        /// <summary>The curves in order; each must start where the one before ends, and the last close the loop.</summary>
        public static CurveLoop Create(IList<Curve> curves)
        {
            for (int i = 0; i < curves.Count; i++)
                if (curves[i].GetEndPoint(1).DistanceTo(curves[(i + 1) % curves.Count].GetEndPoint(0)) > 1e-9)
                    throw new ArgumentException("The curves do not form a closed loop.");
            return new CurveLoop(curves.ToList());
        }

        public IEnumerator<Curve> GetEnumerator() => curves.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A solid as its bounding box: enough for the box intersection the stand-in does.</summary>
    public class Solid
    {
        internal XYZ Min, Max;
    }

    public static class GeometryCreationUtilities
    {
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist)
        {
            var points = profileLoops.SelectMany(l => l).Select(c => c.GetEndPoint(0)).ToList();
            var min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z));
            var max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z));
            var top = extrusionDist / extrusionDir.GetLength() * extrusionDir;
            return new Solid { Min = new XYZ(Math.Min(min.X, min.X + top.X), Math.Min(min.Y, min.Y + top.Y), Math.Min(min.Z, min.Z + top.Z)), Max = max + top };
        }
    }

    public class TessellatedShapeBuilder
    {
        /// <summary>
        /// Empty here: no shape is built.
        /// </summary>
        public void OpenConnectedFaceSet(bool isSolid) { }
    }

    public class Outline
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint) { MinimumPoint = minimumPoint; MaximumPoint = maximumPoint; }
        public XYZ MinimumPoint { get; }
        public XYZ MaximumPoint { get; }
    }

    public abstract class ElementFilter
    {
        internal abstract bool Passes(Element element);

        internal static bool BoxesMeet(BoundingBoxXYZ box, XYZ min, XYZ max) =>
            box != null && box.Min.X <= max.X && box.Max.X >= min.X && box.Min.Y <= max.Y && box.Max.Y >= min.Y && box.Min.Z <= max.Z && box.Max.Z >= min.Z;
    }

    public class BoundingBoxIntersectsFilter : ElementFilter
    {
        private readonly Outline outline;
        public BoundingBoxIntersectsFilter(Outline outline) { this.outline = outline; }
        internal override bool Passes(Element e) => BoxesMeet(e.get_BoundingBox(null), outline.MinimumPoint, outline.MaximumPoint);
    }

    public class ElementIntersectsSolidFilter : ElementFilter
    {
        private readonly Solid solid;
        public ElementIntersectsSolidFilter(Solid solid) { this.solid = solid; }
        /// <summary>
        /// Only bounding boxes are compared here, so an element whose box overlaps the solid's box
        /// passes even when its geometry misses the solid.
        /// </summary>
        internal override bool Passes(Element e) => !(e is SpatialElement) && BoxesMeet(e.get_BoundingBox(null), solid.Min, solid.Max);
    }

    public class ElementLevelFilter : ElementFilter
    {
        private readonly ElementId levelId;
        public ElementLevelFilter(ElementId levelId) { this.levelId = levelId; }
        internal override bool Passes(Element e) => e.LevelId == levelId;
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> elements;

        /// <summary>
        /// The host refuses to iterate a collector with no filter applied, throwing
        /// InvalidOperationException; this stub returns every element.
        /// </summary>
        public FilteredElementCollector(Document document) { elements = document.Elements; }

        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds) { elements = document.Elements.Where(e => elementIds.Contains(e.Id)); }

        /// <summary>The elements owned by that view, such as a sheet's title block.</summary>
        public FilteredElementCollector(Document document, ElementId viewId) { elements = document.Elements.Where(e => e.Data.OwnerViewId == viewId.IntegerValue); }

        private FilteredElementCollector Where(Func<Element, bool> test)
        {
            elements = elements.Where(test);
            return this;
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category) => Where(e => e.Category != null && e.Category.Id.IntegerValue == (int)category);
        public FilteredElementCollector OfClass(Type type) => Where(type.IsInstanceOfType);
        public FilteredElementCollector WhereElementIsNotElementType() => Where(e => !e.IsElementType);
        public FilteredElementCollector WhereElementIsElementType() => Where(e => e.IsElementType);
        public FilteredElementCollector WhereElementIsViewIndependent() => Where(e => e.IsViewIndependent);
        public FilteredElementCollector WherePasses(ElementFilter filter) => Where(filter.Passes);
        public IList<Element> ToElements() => elements.ToList();
        public ICollection<ElementId> ToElementIds() => elements.Select(e => e.Id).ToList();
        public int GetElementCount() => elements.Count();
        public Element FirstElement() => elements.FirstOrDefault();
        public IEnumerator<Element> GetEnumerator() => elements.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SaveAsOptions
    {
        public bool OverwriteExistingFile { get; set; }
    }

    /// <summary>
    /// Does nothing here: edits apply at once and disposing without Commit rolls nothing back,
    /// unlike the host, where an uncommitted transaction is rolled back.
    /// </summary>
    public class Transaction : IDisposable
    {
        public Transaction(Document document, string name) { }
        public void Start() { }
        public void Commit() { }
        public void Dispose() { }
    }

    public class SubTransaction : IDisposable
    {
        public SubTransaction(Document document) { }
        public void Start() { }
        public void Commit() { }
        public void Dispose() { }
    }
}
