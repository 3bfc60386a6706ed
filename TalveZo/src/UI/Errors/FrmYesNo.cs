using System.Drawing;
using System.Windows.Forms;

namespace TalveZo.UI.Errors
{
    /// <summary>
    /// Question dialog; _status is true only when the user chose Yes.
    /// </summary>
    public class FrmYesNo : FrmError
    {
        public bool _status = false;

        public FrmYesNo(string[] lines) : base(lines)
        {
            Button btnNo = Style(new Button { Location = btnOk.Location }, "No");
            btnNo.Click += (s, e) => Close();
            btnOk.Text = "Yes";
            btnOk.Location = new Point(btnOk.Left - 108, btnOk.Top);
            btnOk.Click += (s, e) => _status = true;
            Controls.Add(btnNo);
        }
    }
}
