/*
 * Confirmation dialog for leaving setup: OK ends the whole process with exit code 0, while Cancel
 * and the X button only close this dialog.
 */
using System;
using System.Windows.Forms;

namespace PluginInstaller.Forms
{
    public partial class FormError : Form
    {
        public FormError()
        {
            InitializeComponent();
        }

        private void Btn_Exit_Ok_Click(object sender, EventArgs e)
        {
            Environment.Exit(0);
        }

        private void Btn_Exit_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Btn_Exit_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
