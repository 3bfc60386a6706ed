// Stand-in for the BIM host's export options and printing: only the members this program calls.
// Options are kept as given; exports and the print driver write plain files from the model
// (Document.Export, PrintManager.SubmitPrint). Not the host's own code.
using Microsoft.Win32;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum IFCVersion { IFC2x3CV2, IFC4 }
    public enum ZoomType { FitToPage, Zoom }
    public enum ColorDepthType { BlackLine, GrayScale, Color }
    public enum PDFExportQualityType { DPI72, DPI150, DPI300, DPI600, DPI1200, DPI2400, DPI4000 }
    public enum ExportPaperFormat { Default }
    public enum PaperPlacementType { Center, LowerLeft, Margins }
    public enum RasterQualityType { Low, Medium, High, Presentation }
    public enum PageOrientationType { Portrait, Landscape }
    public enum HiddenLineViewsType { VectorProcessing, RasterProcessing }
    public enum PrintRange { Current, Visible, Select }

    public class IFCExportOptions
    {
        public string FamilyMappingFile { get; set; }
    }

    public class PDFExportOptions
    {
        public ZoomType ZoomType { get; set; }
        public ColorDepthType ColorDepth { get; set; }
        public PDFExportQualityType ExportQuality { get; set; }
        public bool HideCropBoundaries { get; set; }
        public string FileName { get; set; }
        public bool HideReferencePlane { get; set; }
        public bool AlwaysUseRaster { get; set; }
        public bool HideUnreferencedViewTags { get; set; }
        public bool HideScopeBoxes { get; set; }
        public bool MaskCoincidentLines { get; set; }
        public ExportPaperFormat PaperFormat { get; set; }
        public PaperPlacementType PaperPlacement { get; set; }
        public bool ReplaceHalftoneWithThinLines { get; set; }
        public RasterQualityType RasterQuality { get; set; }
        public int ZoomPercentage { get; set; }
    }

    public class PaperSize
    {
        internal PaperSize(string name) { Name = name; }
        public string Name { get; }
    }

    public class PrintParameters
    {
        public ZoomType ZoomType { get; set; }
        public PageOrientationType PageOrientation { get; set; }
        public PaperPlacementType PaperPlacement { get; set; }
        public HiddenLineViewsType HiddenLineViews { get; set; }
        public RasterQualityType RasterQuality { get; set; }
        public bool ReplaceHalftoneWithThinLines { get; set; }
        public bool MaskCoincidentLines { get; set; }
        public bool HideScopeBoxes { get; set; }
        public bool HideReforWorkPlanes { get; set; }
        public bool HideCropBoundaries { get; set; }
        public PaperSize PaperSize { get; set; }
    }

    public class PrintSetting : Element
    {
        public PrintParameters PrintParameters { get; internal set; } = new PrintParameters();
    }

    public class PrintSetup
    {
        private readonly Document document;
        internal PrintSetup(Document document) { this.document = document; }
        public PrintSetting CurrentPrintSetting { get; set; } = new PrintSetting { Data = new ElementData { Id = -1, Name = "In-Session" } };

        /// <summary>Keeps the current settings in the document under that name.</summary>
        public bool SaveAs(string newName)
        {
            var setting = new PrintSetting { Data = new ElementData { Id = -100 - document.PrintSettings.Count, Name = newName }, Document = document, PrintParameters = CurrentPrintSetting.PrintParameters };
            document.PrintSettings.Add(setting);
            CurrentPrintSetting = setting;
            return true;
        }
    }

    public class ViewSet : IEnumerable<View>
    {
        private readonly List<View> views = new List<View>();
        public int Size => views.Count;
        public void Insert(View view) => views.Add(view);
        public IEnumerator<View> GetEnumerator() => views.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface IViewSheetSet
    {
        ViewSet Views { get; set; }
    }

    public class ViewSheetSet : IViewSheetSet
    {
        public ViewSet Views { get; set; } = new ViewSet();
    }

    public class InSessionViewSheetSet : IViewSheetSet
    {
        public ViewSet Views { get; set; } = new ViewSet();
    }

    public class ViewSheetSetting
    {
        public IViewSheetSet CurrentViewSheetSet { get; private set; } = new InSessionViewSheetSet();
        /// <summary>
        /// Stores nothing and always reports success.
        /// </summary>
        public bool Save() => true;

        public bool SaveAs(string newName)
        {
            CurrentViewSheetSet = new ViewSheetSet { Views = CurrentViewSheetSet.Views };
            return true;
        }
    }

    /// <summary>
    /// Printing through the selected driver. The one printer here is a PDF printer: it writes the
    /// printed views as a PDF to the file its settings name (HKCU\SOFTWARE\&lt;driver&gt;, OutputFile).
    /// </summary>
    public class PrintManager
    {
        private readonly Document document;
        private string driver;

        internal PrintManager(Document document)
        {
            this.document = document;
            PrintSetup = new PrintSetup(document);
        }

        public PrintSetup PrintSetup { get; }
        public ViewSheetSetting ViewSheetSetting { get; } = new ViewSheetSetting();
        /// <summary>
        /// A fixed list of four names here, not the sizes the selected driver offers.
        /// </summary>
        public IEnumerable PaperSizes { get; } = new[] { "A0", "A1", "A3", "Letter" }.Select(n => new PaperSize(n)).ToList();
        public PrintRange PrintRange { get; set; }
        public bool PrintToFile { get; set; }
        public bool CombinedFile { get; set; }
        public void SelectNewPrintDriver(string driverName) => driver = driverName;
        /// <summary>
        /// Empty here: settings take effect only as they are read in SubmitPrint.
        /// </summary>
        public void Apply() { }

        /// <summary>
        /// PrintToFile, CombinedFile and the print parameters are ignored; no registry output file
        /// gives false, and any range other than Select prints only the active view.
        /// </summary>
        public bool SubmitPrint()
        {
            var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\" + driver);
            var output = key?.GetValue("OutputFile") as string;
            if (string.IsNullOrEmpty(output))
                return false;
            var views = PrintRange == PrintRange.Select ? ViewSheetSetting.CurrentViewSheetSet.Views.ToList() : new List<View> { document.ActiveView };
            Pdf.Write(output, views.Select(document.PageLines).ToList());
            return true;
        }
    }
}

namespace BIM.IFC.Export.UI
{
    using Autodesk.Revit.DB;

    public class IFCExportConfiguration
    {
        /// <summary>
        /// Every property starts at its type's default here.
        /// </summary>
        public static IFCExportConfiguration CreateDefaultConfiguration() => new IFCExportConfiguration();
        public string Name { get; set; }
        public IFCVersion IFCVersion { get; set; }
        public int SpaceBoundaries { get; set; }
        public bool ExportBaseQuantities { get; set; }
        public bool SplitWallsAndColumns { get; set; }
        public bool VisibleElementsOfCurrentView { get; set; }
        public bool Use2DRoomBoundaryForVolume { get; set; }
        public bool UseFamilyAndTypeNameForReference { get; set; }
        public bool ExportInternalRevitPropertySets { get; set; }
        public bool ExportIFCCommonPropertySets { get; set; }
        public bool Export2DElements { get; set; }
        public bool ExportPartsAsBuildingElements { get; set; }
        public bool ExportBoundingBox { get; set; }
        public bool ExportSolidModelRep { get; set; }
        public bool ExportSchedulesAsPsets { get; set; }
        public bool ExportUserDefinedPsets { get; set; }
        public string ExportUserDefinedPsetsFileName { get; set; }
        public bool IncludeSiteElevation { get; set; }
        public bool UseActiveViewGeometry { get; set; }
        public bool ExportSpecificSchedules { get; set; }
        public double TessellationLevelOfDetail { get; set; }
        public bool StoreIFCGUID { get; set; }
        public bool ExportRoomsInView { get; set; }
        /// <summary>
        /// Empty here: the options receive none of this configuration's values.
        /// </summary>
        public void UpdateOptions(IFCExportOptions options, ElementId filterViewId) { }
    }
}
