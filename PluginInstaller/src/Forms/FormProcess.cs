/*
 * Borderless dialog asking the user to close Autodesk applications; both buttons terminate the
 * whole process with exit code 0.
 */
using System;
using System.Windows.Forms;

namespace PluginInstaller.Forms
{
    public partial class FormProcess : Form
    {
        public FormProcess()
        {
            InitializeComponent();
        }

        private void Btn_Process_Ok_Click(object sender, EventArgs e)
        {
            // Ends the process, not just this form, so code after the dialog is shown never runs.
            Environment.Exit(0);
        }

        private void Btn_Process_Close_Click(object sender, EventArgs e)
        {
            Environment.Exit(0);
        }
    }
}
