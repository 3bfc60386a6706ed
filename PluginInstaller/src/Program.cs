/*
 * Starts the installer UI. Visual styles and GDI+ text rendering are set before any window is
 * created, as SetCompatibleTextRenderingDefault requires, and FormWelcome then runs as the main
 * form until it closes.
 */
using PluginInstaller.Forms;
using System;
using System.CodeDom.Compiler;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PluginInstaller
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormWelcome());
        }
    }
}
