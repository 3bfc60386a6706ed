// Stand-in for the BIM host's add-in API (Autodesk.Revit.UI, ApplicationServices, Attributes): only
// the members this program calls. Not the host's own code.
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual, ReadOnly }
    public enum RegenerationOption { Manual }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        /// <summary>
        /// The mode is dropped and the host never reads it, whereas Revit reads it to decide
        /// whether a command may change the model.
        /// </summary>
        public TransactionAttribute(TransactionMode mode) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { }
    }
}

namespace Autodesk.Revit.DB
{
    public class ElementSet
    {
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        public List<Document> Documents { get; } = new List<Document>();
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Succeeded, Failed, Cancelled }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class UIDocument
    {
        internal UIDocument(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class UIApplication
    {
        public ApplicationServices.Application Application { get; } = new ApplicationServices.Application();
        public UIDocument ActiveUIDocument { get; private set; }
        internal event EventHandler Changed;

        /// <summary>Opens the model file, or activates it when it is open already; without a file, a new model.</summary>
        public UIDocument OpenAndActivateDocument(string modelPath)
        {
            var path = modelPath == null ? null : System.IO.Path.GetFullPath(modelPath);
            var document = Application.Documents.FirstOrDefault(d => path != null && d.PathName == path);
            if (document == null)
                Application.Documents.Add(document = new Document(path));
            ActiveUIDocument = new UIDocument(document);
            Changed?.Invoke(this, EventArgs.Empty);
            return ActiveUIDocument;
        }
    }

    public class ExternalCommandData
    {
        internal ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }

    public class PushButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className)
        {
            Name = name;
            Text = text;
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string Name { get; }
        public string Text { get; }
        public string AssemblyName { get; }
        public string ClassName { get; }
        public string ToolTip { get; set; }
    }

    public class PushButton
    {
        internal PushButton(PushButtonData data) { Data = data; }
        internal PushButtonData Data { get; }
        public bool Enabled { get; set; } = true;
    }

    public class RibbonPanel
    {
        internal RibbonPanel(string tab, string name) { Tab = tab; Name = name; }
        internal string Tab { get; }
        public string Name { get; }
        internal List<PushButton> Buttons { get; } = new List<PushButton>();

        public PushButton AddItem(PushButtonData itemData)
        {
            var button = new PushButton(itemData);
            Buttons.Add(button);
            return button;
        }
    }

    public class UIControlledApplication
    {
        internal List<string> Tabs { get; } = new List<string>();
        internal List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();

        public void CreateRibbonTab(string tabName)
        {
            if (Tabs.Contains(tabName))
                throw new ArgumentException("A tab with this name already exists.");
            Tabs.Add(tabName);
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            // Any tab name is accepted and duplicate panel names are kept here, whereas Revit
            // throws when the tab does not exist or already has a panel with that name.
            var panel = new RibbonPanel(tabName, panelName);
            Panels.Add(panel);
            return panel;
        }
    }
}
