// Stand-in for the CAD host program: `mono acad.exe <add-in dll> [drawing file]` loads the add-in in
// a domain that reads the add-in folder's AutoDeskPlugin.dll.config, calls its
// IExtensionApplication, shows the ribbon tabs' panels and buttons as they change (enabled state,
// visibility, text), runs a button's command on click, keeps the active drawing, and delivers
// spooled WM_COPYDATA to the add-in's windows. Not the host's own code.
using Cad = Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Windows;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Autodesk.AutoCAD
{
    public class Host : Form
    {
        private readonly FlowLayoutPanel ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 140, AutoScroll = true };
        private readonly ListBox drawings = new ListBox { Dock = DockStyle.Fill };
        private string shown;

        [STAThread]
        public static void Main(string[] args)
        {
            var addIn = Path.GetFullPath(args[0]);
            if (!HostStandIn.HostDomain.Enter(addIn, args))
                return;
            Application.EnableVisualStyles();
            var window = new Host();
            if (args.Length > 1)
                Cad.Application.DocumentManager.AppContextOpenDocument(args[1]);
            var assembly = Assembly.LoadFrom(addIn);
            var start = assembly.GetTypes().Where(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (IExtensionApplication)Activator.CreateInstance(t)).ToList();
            start.ForEach(a => a.Initialize());
            Application.Run(window);
            start.ForEach(a => a.Terminate());
        }

        public Host()
        {
            Text = "CAD host";
            Width = 900;
            Height = 500;
            Controls.Add(drawings);
            Controls.Add(ribbon);
            Win32.CopyDataSpool.Start();
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) => ShowState();
            timer.Start();
            Cad.Application.DocumentManager.Changed += (s, e) => ShowState();
        }

        /// <summary>Redraws the ribbon and the drawing list when anything in them changed.</summary>
        private void ShowState()
        {
            var documents = Cad.Application.DocumentManager;
            var state = string.Join("|", ComponentManager.Ribbon.Tabs.SelectMany(t => t.Panels.Select(p =>
                p.IsVisible + p.Source.Title + string.Join(",", RibbonTab.Flatten(p.Source.Items).Select(i => i.Id + i.Text + i.IsEnabled + (i as RibbonButton)?.CommandHandler?.GetType().Name)))))
                + string.Join("|", documents.Select(d => d.Name)) + documents.MdiActiveDocument?.Name;
            if (state == shown)
                return;
            shown = state;
            ribbon.Controls.Clear();
            foreach (var tab in ComponentManager.Ribbon.Tabs)
                foreach (var panel in tab.Panels.Where(p => p.IsVisible))
                {
                    var box = new GroupBox { Text = tab.Title + ": " + panel.Source.Title, AutoSize = true, Padding = new Padding(6) };
                    var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
                    foreach (var item in RibbonTab.Flatten(panel.Source.Items).OfType<RibbonButton>())
                    {
                        var button = new Button { Text = item.Text ?? item.Id, Enabled = item.IsEnabled, AutoSize = true, Tag = item.Id };
                        button.Click += (s, e) => item.CommandHandler?.Execute(item);
                        buttons.Controls.Add(button);
                    }
                    box.Controls.Add(buttons);
                    ribbon.Controls.Add(box);
                }
            drawings.Items.Clear();
            foreach (var document in documents)
                drawings.Items.Add((document == documents.MdiActiveDocument ? "* " : "  ") + document.Name);
        }
    }
}
