using Autodesk.AutoCAD.Runtime;
using Autodesk.Windows;
using TalveZo.Helper.Ribbon;

namespace TalveZo
{
    /// <summary>
    /// The add-in's start class: puts the ZalteLin tab on the host's ribbon with its starting
    /// buttons.
    /// </summary>
    public class Plugin : IExtensionApplication
    {
        public static RibbonTab ZalteLinRibbonTab = null;

        public void Initialize()
        {
            ZalteLinRibbonTab = new RibbonTab { Title = "ZalteLin", Id = "ZalteLin_Tab_Id" };
            ComponentManager.Ribbon.Tabs.Add(ZalteLinRibbonTab);
            SetRibbons.SetStartingRibbon();
        }

        public void Terminate()
        {
        }
    }
}
