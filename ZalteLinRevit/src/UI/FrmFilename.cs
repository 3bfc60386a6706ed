using System.Drawing;
using System.Windows.Forms;

namespace ZalteLinRevit.UI
{
    /// <summary>
    /// Asks for a file name; _fileName holds what was entered.
    /// </summary>
    public class FrmFilename : Form
    {
        public string _fileName;
        private readonly TextBox txtFileName = new TextBox { Location = new Point(16, 44), Width = 360 };

        public FrmFilename(string label, string fileName)
        {
            _fileName = fileName;
            txtFileName.Text = fileName;
            Controls.Add(new Label { AutoSize = true, Text = label, Location = new Point(16, 16) });
            Controls.Add(txtFileName);
            Button btnOk = new Button
            {
                Text = "OK",
                Location = new Point(276, 80),
                Size = new Size(100, 28),
                BackColor = SystemColors.MenuHighlight,
                FlatStyle = FlatStyle.Flat,
                ForeColor = SystemColors.ButtonFace
            };
            btnOk.Click += (s, e) =>
            {
                // A name is required: OK on an empty box keeps the window open.
                if (txtFileName.Text.Trim().Length == 0)
                {
                    return;
                }
                _fileName = txtFileName.Text.Trim();
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(btnOk);
            AcceptButton = btnOk;
            // Until OK has taken a name, the user's close keeps the window open as OK on an empty box does.
            FormClosing += (s, e) => e.Cancel |= e.CloseReason == CloseReason.UserClosing && DialogResult != DialogResult.OK;
            BackColor = Color.White;
            ClientSize = new Size(392, 122);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "File name";
        }
    }
}
