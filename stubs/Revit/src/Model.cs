// Stand-in for the BIM host's documents: a model is a plain JSON file of this stand-in's own form,
// {"Elements": [...], "BasePoint": [x,y,z], "Site": {...}}; each element has Id, Class (Level, Room,
// Area, View, ViewSheet, FamilyInstance, PipeType, PipingSystemType or none), Category, Name,
// LevelId, Elevation, Number, Outline ([[x,y],...] for rooms and areas), Height, Min/Max (bounding
// box), IfcGuid, Parameters, ViewType, CanBePrinted, Scale, OwnerViewId, IsType. Not the host's own code.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Autodesk.Revit.DB
{
    internal class ElementData
    {
        public int Id { get; set; }
        public string Class { get; set; }
        public string Category { get; set; }
        public string Name { get; set; }
        public int? LevelId { get; set; }
        public double Elevation { get; set; }
        public string Number { get; set; }
        public List<double[]> Outline { get; set; }
        public double Height { get; set; } = 10;
        public double[] Min { get; set; }
        public double[] Max { get; set; }
        public string IfcGuid { get; set; }
        public Dictionary<string, string> Parameters { get; set; }
        public string ViewType { get; set; }
        public bool CanBePrinted { get; set; } = true;
        public int Scale { get; set; } = 100;
        public int? OwnerViewId { get; set; }
        public bool IsType { get; set; }
    }

    internal class ModelData
    {
        public List<ElementData> Elements { get; set; } = new List<ElementData>();
        public double[] BasePoint { get; set; }
        public SiteLocation Site { get; set; } = new SiteLocation();
    }

    public class Document
    {
        internal ModelData Model;
        internal List<Element> Elements;

        /// <summary>The model in that file; a new, unnamed and empty one without a file.</summary>
        internal Document(string pathName)
        {
            PathName = pathName ?? string.Empty;
            Model = pathName == null ? new ModelData() : JsonConvert.DeserializeObject<ModelData>(File.ReadAllText(pathName));
            Elements = Model.Elements.Select(Create).ToList();
            PrintManager = new PrintManager(this);
        }

        private Element Create(ElementData data)
        {
            Element element;
            switch (data.Class)
            {
                case "Level": element = new Level(); break;
                case "Room": element = new Architecture.Room(); break;
                case "Area": element = new Area(); break;
                case "View": element = new View(); break;
                case "ViewSheet": element = new ViewSheet(); break;
                case "FamilyInstance": element = new FamilyInstance(); break;
                case "PipeType": element = new Plumbing.PipeType(); break;
                case "PipingSystemType": element = new Plumbing.PipingSystemType(); break;
                case "Pipe": element = new Plumbing.Pipe(); break;
                default: element = new Element(); break;
            }
            element.Data = data;
            element.Document = this;
            return element;
        }

        internal Element Add(ElementData data)
        {
            data.Id = Model.Elements.Select(e => e.Id).DefaultIfEmpty(0).Max() + 1;
            Model.Elements.Add(data);
            var element = Create(data);
            Elements.Add(element);
            return element;
        }

        public string PathName { get; private set; }
        /// <summary>
        /// For a new, unnamed model this gives an empty title, whereas Revit gives a generated
        /// project title; PDF export then names the file ".pdf" unless FileName is set.
        /// </summary>
        public string Title => Path.GetFileNameWithoutExtension(PathName);
        public Settings Settings { get; } = new Settings();
        public SiteLocation SiteLocation => Model.Site;
        public ProjectLocation ActiveProjectLocation { get; } = new ProjectLocation();
        /// <summary>
        /// This is never null here: it is the first View element, or a new view named Default. In
        /// Revit, ActiveView is the view on screen and can be null.
        /// </summary>
        public View ActiveView => Elements.OfType<View>().FirstOrDefault() ?? new View { Data = new ElementData { Name = "Default" }, Document = this };
        public PrintManager PrintManager { get; }
        internal List<PrintSetting> PrintSettings { get; } = new List<PrintSetting>();

        public Element GetElement(ElementId id) => Elements.FirstOrDefault(e => e.Id == id) ?? PrintSettings.FirstOrDefault(p => p.Id == id);

        public ICollection<ElementId> GetPrintSettingIds() => PrintSettings.Select(p => p.Id).ToList();

        /// <summary>Writes the model to the path, which becomes the document's.</summary>
        public void SaveAs(string filepath, SaveAsOptions options)
        {
            if (File.Exists(filepath) && !options.OverwriteExistingFile)
                throw new IOException("The file already exists.");
            File.WriteAllText(filepath, JsonConvert.SerializeObject(Model, Formatting.Indented));
            PathName = filepath;
        }

        /// <summary>IFC export: a plain STEP-like file, one line per element with its IFC GUID and name.</summary>
        public bool Export(string folder, string name, IFCExportOptions options)
        {
            // The options are ignored and no transaction is needed here, unlike Revit's IFC
            // export, which uses the options and must run inside an open transaction.
            var text = new StringBuilder("ISO-10303-21;\nHEADER;\nFILE_NAME('" + name + "');\nENDSEC;\nDATA;\n");
            foreach (var e in Elements.Where(e => !e.IsElementType))
                text.AppendFormat("#{0}= IFC{1}('{2}','{3}');\n", e.Data.Id, (e.Data.Class ?? e.Data.Category ?? "Element").ToUpperInvariant().Replace(" ", ""), e.Data.IfcGuid, e.Name);
            text.Append("ENDSEC;\nEND-ISO-10303-21;\n");
            File.WriteAllText(Path.Combine(folder, Path.ChangeExtension(name, ".ifc")), text.ToString());
            return true;
        }

        /// <summary>PDF export: one page per view, listing the view and what is drawn on its level.</summary>
        public bool Export(string folder, IList<ElementId> viewIds, PDFExportOptions options)
        {
            // Only FileName is read from the options, and all views always go into one file of
            // listed elements; Revit renders the views and writes separate files when Combine is
            // off.
            var pages = viewIds.Select(id => (View)GetElement(id)).Select(v => PageLines(v)).ToList();
            Pdf.Write(Path.Combine(folder, (string.IsNullOrEmpty(options.FileName) ? Title : options.FileName) + ".pdf"), pages);
            return true;
        }

        internal List<string> PageLines(View view)
        {
            var lines = new List<string> { (view is ViewSheet sheet ? sheet.SheetNumber + " - " : "") + view.Name };
            lines.AddRange(Elements.Where(e => e.Data.OwnerViewId == view.Data.Id || (view.Data.LevelId.HasValue && e.LevelId == view.LevelId)).Select(e => e.Category?.Name + ": " + e.Name));
            return lines;
        }
    }

    /// <summary>A plain PDF with a page of text lines per page.</summary>
    internal static class Pdf
    {
        internal static void Write(string path, List<List<string>> pages)
        {
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            var kids = new List<string>();
            foreach (var page in pages)
            {
                var content = "BT /F1 12 Tf 50 800 Td 14 TL " + string.Concat(page.Select(l => "(" + l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T* ")) + "ET";
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count) + " 0 R >>");
                kids.Add(objects.Count + " 0 R");
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids) + "] /Count " + kids.Count + " >>";
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(Encoding.ASCII.GetByteCount(pdf.ToString()));
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = Encoding.ASCII.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append(o.ToString("D10")).Append(" 00000 n \n"));
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
        }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Room : SpatialElement
    {
        /// <summary>A room is named by its name and number; ROOM_NAME holds the name alone.</summary>
        public override string Name => string.IsNullOrEmpty(Number) ? Data.Name : Data.Name + " " + Number;
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public class PipeType : Element
    {
    }

    public class PipingSystemType : Element
    {
    }

    public class Pipe : Element
    {
        /// <summary>A pipe element on the level, from start to end.</summary>
        public static Pipe Create(Document document, ElementId systemTypeId, ElementId pipeTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint)
        {
            // No open transaction is required here, unlike Revit, which throws when a model is
            // changed outside one.
            return (Pipe)document.Add(new ElementData
            {
                Class = "Pipe", Category = "Pipes", Name = "Pipe", LevelId = levelId.IntegerValue,
                Min = new[] { Math.Min(startPoint.X, endPoint.X), Math.Min(startPoint.Y, endPoint.Y), Math.Min(startPoint.Z, endPoint.Z) },
                Max = new[] { Math.Max(startPoint.X, endPoint.X), Math.Max(startPoint.Y, endPoint.Y), Math.Max(startPoint.Z, endPoint.Z) }
            });
        }
    }
}
