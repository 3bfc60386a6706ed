/*
 * Builds the add-in's ribbon buttons, one factory per command. Every call returns a new
 * RibbonButton with its label shown, a new command object as its handler and the enabled flag the
 * caller passes, so each rebuild of the ribbon decides which buttons are active.
 */
using Autodesk.Windows;
using System.Windows.Input;
using TalveZo.CADCommands;

namespace TalveZo.Helper.Ribbon
{
    /// <summary>
    /// The ribbon's buttons. SetRibbons finds them again by these Ids.
    /// </summary>
    public class GetRibbonButtons
    {
        private static RibbonButton GetButton(string id, string text, ICommand command, bool enabled)
        {
            // The Id strings are fixed literals, spaces and case included, so renaming one breaks
            // any lookup that finds the button by its Id.
            return new RibbonButton { Id = id, Text = text, ShowText = true, CommandHandler = command, IsEnabled = enabled };
        }

        /// <summary>
        /// Each call creates a new command instance, so two buttons built by separate calls never
        /// share a handler object.
        /// </summary>
        public static RibbonButton GetLoginButton(bool enabled) => GetButton("Log-in Button", "Log-in", new CmdConnect(), enabled);
        public static RibbonButton GetSelectProjectButton(bool enabled) => GetButton("SelectProject Button", "Select Project", new CmdSelectProject(), enabled);
        public static RibbonButton GetOpenFileButton(bool enabled) => GetButton("OpenFile Button", "Open", new CmdOpenFile(), enabled);
        public static RibbonButton GetSaveDrawingButton(bool enabled) => GetButton("SaveFile Button", "Save", new CmdSaveFile(), enabled);
        public static RibbonButton GetSaveAsButton(bool enabled) => GetButton("SaveAs Button", "Save As", new CmdSaveAs(), enabled);
        public static RibbonButton GetIQSketchButton(bool enabled) => GetButton("IQSketch Button", "IQSketch", new CmdIQSketch(), enabled);
        public static RibbonButton GetPublishButton(bool enabled) => GetButton("Publish Button", "Publish", new CmdPublish(), enabled);
        public static RibbonButton GetSettingsButton(bool enabled) => GetButton("Settings Button", "Settings", new CmdSettings(), enabled);
    }
}
