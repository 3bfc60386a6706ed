// Stand-in for the BIM host program: `mono Revit.exe <add-in dll> [model file]` opens the model (a new one without), calls
// the add-in's IExternalApplication.OnStartup, shows the ribbon panels and buttons it made, runs a
// button's IExternalCommand on click, delivers spooled WM_COPYDATA to the add-in's windows, and
// calls OnShutdown when closed. Not the host's own code.
using Autodesk.Revit.UI;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Autodesk.Revit
{
    public class Host : Form
    {
        private readonly UIApplication application = new UIApplication();
        private readonly UIControlledApplication controlled = new UIControlledApplication();
        private readonly ListBox models = new ListBox { Dock = DockStyle.Fill };

        [STAThread]
        public static void Main(string[] args)
        {
            if (!HostStandIn.HostDomain.Enter(args[0], args))
                return;
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.Run(new Host(Path.GetFullPath(args[0]), args.Length > 1 ? args[1] : null));
        }

        public Host(string addIn, string model)
        {
            Text = "BIM host";
            Width = 900;
            Height = 500;
            Controls.Add(models);
            Win32.CopyDataSpool.Start();
            application.Changed += (s, e) => ShowModels();
            application.OpenAndActivateDocument(model);
            var starts = Assembly.LoadFrom(addIn).GetTypes().Where(t => typeof(IExternalApplication).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (IExternalApplication)Activator.CreateInstance(t)).ToList();
            starts.ForEach(a => a.OnStartup(controlled));
            FormClosed += (s, e) => starts.ForEach(a => a.OnShutdown(controlled));
            ShowRibbon();
        }

        private void ShowRibbon()
        {
            var ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 110, AutoScroll = true };
            foreach (var panel in controlled.Panels)
            {
                var box = new GroupBox { Text = panel.Tab + ": " + panel.Name, Width = 20 + 130 * panel.Buttons.Count, Height = 70 };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, WrapContents = false };
                foreach (var item in panel.Buttons)
                {
                    var button = new Button { Text = item.Data.Text, Enabled = item.Enabled, AutoSize = true };
                    button.Click += (s, e) => Run(item.Data);
                    buttons.Controls.Add(button);
                }
                box.Controls.Add(buttons);
                ribbon.Controls.Add(box);
            }
            Controls.Add(ribbon);
        }

        private void Run(PushButtonData data)
        {
            var command = (IExternalCommand)Activator.CreateInstance(Assembly.LoadFrom(data.AssemblyName).GetType(data.ClassName, true));
            string message = string.Empty;
            if (command.Execute(new ExternalCommandData(application), ref message, new DB.ElementSet()) == Result.Failed)
                MessageBox.Show(message, data.Text);
            ShowModels();
        }

        private void ShowModels()
        {
            models.Items.Clear();
            foreach (var document in application.Application.Documents)
                models.Items.Add((document == application.ActiveUIDocument?.Document ? "* " : "  ") + (document.PathName == "" ? "(unnamed model)" : document.PathName));
        }
    }
}
