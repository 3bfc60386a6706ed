/*
 * Shows a borderless white dialog built from an array of lines. The first line becomes a bold
 * heading and the form's Text, and each later line a smaller label below it. The form's width
 * follows the widest label, and its height follows the number of lines. An OK button closes the
 * dialog with DialogResult.OK, and an X button closes it without setting a result. The static
 * Style method gives other forms the same flat blue button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TalveZo.UI.Errors
{
    /// <summary>
    /// Message dialog: the first line is the title, the others the message.
    /// </summary>
    public class FrmError : Form
    {
        protected readonly Button btnOk = new Button();
        protected readonly Button btnClose = new Button();

        public FrmError(string[] lines)
        {
            // top starts at 12 and also marks the first line, since it only grows after that. The
            // first label gets bold 12 pt and moves top by 30, and later labels get 9.75 pt and
            // move it by 20. For three lines the labels sit at 12, 42 and 62, and top ends at 82.
            int top = 12, width = 360;
            foreach (string line in lines)
            {
                Label label = new Label
                {
                    AutoSize = true,
                    Text = line,
                    Location = new Point(16, top),
                    Font = new Font("Berlin Sans FB", top == 12 ? 12F : 9.75F, top == 12 ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Point)
                };
                Controls.Add(label);
                // Width never drops below 360 and otherwise is the widest label plus 60 for
                // margins.
                width = System.Math.Max(width, label.PreferredWidth + 60);
                top += top == 12 ? 30 : 20;
            }
            btnClose.BackColor = Color.LightCoral;
            btnClose.FlatStyle = FlatStyle.Flat;
            btnClose.ForeColor = SystemColors.ButtonFace;
            btnClose.Size = new Size(35, 31);
            btnClose.Text = "X";
            // Closing through X leaves DialogResult unset, so ShowDialog returns Cancel rather
            // than OK.
            btnClose.Click += (s, e) => Close();
            Style(btnOk, "OK");
            btnOk.Click += (s, e) => { DialogResult = DialogResult.OK; Close(); };
            BackColor = Color.White;
            // In the three-line example the client height is 82 + 56 = 138, and the OK button sits
            // at y 96.
            ClientSize = new Size(width, top + 56);
            btnClose.Location = new Point(ClientSize.Width - 38, 0);
            btnOk.Location = new Point(ClientSize.Width - 116, top + 14);
            Controls.Add(btnClose);
            Controls.Add(btnOk);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            // Centred on the screen: the usual owner is the hidden message window.
            StartPosition = FormStartPosition.CenterScreen;
            // An empty array adds no labels, giving a 360 by 68 form with an empty title.
            Text = lines.Length > 0 ? lines[0] : string.Empty;
        }

        /// <summary>
        /// The dialogs' flat blue button.
        /// </summary>
        internal static Button Style(Button button, string text)
        {
            button.Text = text;
            button.BackColor = SystemColors.MenuHighlight;
            button.FlatStyle = FlatStyle.Flat;
            button.ForeColor = SystemColors.ButtonFace;
            button.Size = new Size(100, 28);
            return button;
        }
    }
}
