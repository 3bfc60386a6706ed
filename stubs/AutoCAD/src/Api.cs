// Stand-in for the CAD host's API: only the types and members the CAD add-in calls, written from
// those calls. The active drawing is a plain file. Not the host's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class Database
    {
        internal Database(Document document) { this.document = document; }
        private readonly Document document;

        /// <summary>A blank placeholder: the stand-in draws nothing.</summary>
        public Bitmap ThumbnailBitmap => new Bitmap(64, 64);

        /// <summary>Writes the drawing to fileName, which becomes the document's name.</summary>
        public void SaveAs(string fileName)
        {
            if (Path.GetFullPath(fileName) != Path.GetFullPath(document.Name))
                File.Copy(document.Name, fileName, true);
            document.Name = fileName;
        }
    }

    public class Document
    {
        internal Document(string name) { Name = name; Database = new Database(this); }
        public string Name { get; internal set; }
        public Database Database { get; }
    }

    public class DocumentCollection : IEnumerable<Document>
    {
        private readonly List<Document> documents = new List<Document>();
        public Document MdiActiveDocument { get; private set; }
        public event EventHandler Changed;

        /// <summary>
        /// Opening here never reads the file: any path, even a missing one, becomes a new active
        /// document added to the list, unlike AutoCAD, which loads the drawing from disk.
        /// </summary>
        public Document AppContextOpenDocument(string fileName)
        {
            var document = new Document(Path.GetFullPath(fileName));
            documents.Add(document);
            MdiActiveDocument = document;
            Changed?.Invoke(this, EventArgs.Empty);
            return document;
        }

        public IEnumerator<Document> GetEnumerator() => documents.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }
}

namespace Autodesk.Windows
{
    public class RibbonItem
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public bool IsEnabled { get; set; } = true;
    }

    public class RibbonButton : RibbonItem
    {
        public bool ShowText { get; set; }
        public ICommand CommandHandler { get; set; }
    }

    public class RibbonRowPanel : RibbonItem
    {
        public Collection<RibbonItem> Items { get; } = new Collection<RibbonItem>();
    }

    public class RibbonPanelSource
    {
        private string automationName;
        public string Title { get; set; }
        public Collection<RibbonItem> Items { get; } = new Collection<RibbonItem>();

        /// <summary>The panel's name for automation: its title unless set otherwise.</summary>
        public string AutomationName { get => automationName ?? Title; set => automationName = value; }
    }

    public class RibbonPanel
    {
        public string Id { get; set; }
        public bool IsVisible { get; set; } = true;
        public RibbonPanelSource Source { get; set; }
    }

    public class RibbonTab
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public Collection<RibbonPanel> Panels { get; } = new Collection<RibbonPanel>();

        /// <summary>The first item with this id in any panel, rows included; null when none.</summary>
        public RibbonItem FindItem(string id) => Panels.SelectMany(p => Flatten(p.Source.Items)).FirstOrDefault(i => i.Id == id);

        internal static IEnumerable<RibbonItem> Flatten(IEnumerable<RibbonItem> items) =>
            items.SelectMany(i => i is RibbonRowPanel row ? new[] { i }.Concat(Flatten(row.Items)) : new[] { i });
    }

    public class RibbonControl
    {
        public Collection<RibbonTab> Tabs { get; } = new Collection<RibbonTab>();
    }

    public static class ComponentManager
    {
        public static RibbonControl Ribbon { get; } = new RibbonControl();
    }
}
