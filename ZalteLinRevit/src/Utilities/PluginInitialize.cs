/*
 * Builds the add-in's "ZalteLin" tab with one "Drive" panel at startup. Reflection finds every
 * IExternalCommand class in the CommandClasses namespace and adds a push button for each, labelled
 * by its Description attribute.
 */
using Autodesk.Revit.UI;
using System;
using System.Linq;
using System.Reflection;

namespace ZalteLinRevit.Utilities
{
    /// <summary>
    /// Builds the add-in's ribbon tab: a button for each command class.
    /// </summary>
    internal static class PluginInitialize
    {
        internal const string TabName = "ZalteLin";

        internal static void StartApp(UIControlledApplication application)
        {
            application.CreateRibbonTab(TabName);
            RibbonPanel panel = application.CreateRibbonPanel(TabName, "Drive");
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The namespace must match exactly. Ordering by MetadataToken lists the commands in
            // the assembly's metadata order.
            foreach (Type command in assembly.GetTypes().Where(t => t.Namespace == "ZalteLinRevit.CommandClasses" && typeof(IExternalCommand).IsAssignableFrom(t)).OrderBy(t => t.MetadataToken))
            {
                // A command without a Description attribute is labelled with its class name.
                string text = ((System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(command, typeof(System.ComponentModel.DescriptionAttribute)))?.Description ?? command.Name;
                // The button's internal name is the class name, so every command class needs a
                // name unique within the panel.
                panel.AddItem(new PushButtonData(command.Name, text, assembly.Location, command.FullName));
            }
        }
    }
}
