/*
 * Publishes the active drawing file to the selected project's drive, into a drawing set (a folder)
 * that the user picks or creates. The constructor fetches one zone session id and reuses it for
 * listing and adding sets. Publish reads the drawing's tracking record and its saved options, then
 * streams the file to WebAPI.SaveFile as an ExtractSheetInput. On success the form confirms and
 * closes. On failure it reports the error and stays open so the user can try again.
 */
using Autodesk.AutoCAD.ApplicationServices;
using IxraTor;
using IxraTor.API;
using IxraTor.Classes;
using IxraTor.Enums;
using IxraTor.Static;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TalveZo.UI.Errors;

namespace TalveZo.UI
{
    /// <summary>
    /// Publishes the drawing into one of the project's drawing sets, or a new one, as an
    /// ExtractSheetInput carrying the drawing's saved options.
    /// </summary>
    public class FrmPublish : Form
    {
        private readonly Document document;
        private readonly ComboBox cmbDrawingSets = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", Width = 260 };
        private readonly TextBox txtNewSet = new TextBox { Width = 260 };
        private readonly CheckBox chkSplit = new CheckBox { Text = "Split document", AutoSize = true };
        /// <summary>
        /// The zone session id is fetched once per form and shared by LoadDrawingSets and
        /// AddDrawingSet.
        /// </summary>
        private readonly string zoneSessionId;

        public FrmPublish(Document activeDocument)
        {
            document = activeDocument;
            // Needs Global.SelectedProject to be set before the form is built, because its
            // NavigateURL is read here.
            zoneSessionId = WebAPI.GetZoneSessionId(Global.TokenId, Global.SelectedProject.NavigateURL);

            Controls.Add(new Label { AutoSize = true, Text = "Publish " + Path.GetFileName(document.Name), Location = new Point(16, 12), Font = new Font("Berlin Sans FB", 12F, FontStyle.Bold) });
            Controls.Add(new Label { AutoSize = true, Text = "Drawing set", Location = new Point(16, 50) });
            cmbDrawingSets.Location = new Point(130, 46);
            Controls.Add(cmbDrawingSets);
            Controls.Add(new Label { AutoSize = true, Text = "New set", Location = new Point(16, 84) });
            txtNewSet.Location = new Point(130, 80);
            Controls.Add(txtNewSet);
            chkSplit.Location = new Point(130, 114);
            Controls.Add(chkSplit);

            Button btnAdd = FrmError.Style(new Button { Location = new Point(400, 78) }, "Add");
            Button btnPublish = FrmError.Style(new Button { Location = new Point(292, 150) }, "Publish");
            Button btnCancel = FrmError.Style(new Button { Location = new Point(400, 150) }, "Cancel");
            Controls.Add(btnAdd);
            Controls.Add(btnPublish);
            Controls.Add(btnCancel);
            btnAdd.Click += (s, e) => AddDrawingSet();
            btnPublish.Click += (s, e) => Publish();
            btnCancel.Click += (s, e) => Close();

            BackColor = Color.White;
            ClientSize = new Size(516, 192);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Publish";
            // With null no particular set is sought, so the combo keeps whichever item binding
            // selects first.
            LoadDrawingSets(null);
        }

        private void LoadDrawingSets(string selectName)
        {
            // A null reply from GetFolders, or one without Items, becomes an empty list. The combo
            // is then empty, and Publish reports that no set is chosen.
            List<FolderDetails> sets = WebAPI.GetFolders(Global.SelectedProject.NavigateURL, zoneSessionId)?.Items ?? new List<FolderDetails>();
            // The reply is filtered to sets of the selected project before binding.
            cmbDrawingSets.DataSource = sets.Where(x => x.ProjectId == Global.SelectedProject.ProjectId).ToList();
            // If several sets share the name, the last one in the list is selected.
            FolderDetails selected = cmbDrawingSets.Items.Cast<FolderDetails>().LastOrDefault(x => x.Name == selectName);
            if (selected != null)
                cmbDrawingSets.SelectedItem = selected;
        }

        private void AddDrawingSet()
        {
            // A blank or whitespace-only name is ignored without a message.
            if (string.IsNullOrWhiteSpace(txtNewSet.Text))
                return;
            // The new set is created at the top level, with a null parent, under the selected
            // project. The reply is not inspected: if the add failed, no set matches the name on
            // reload and the selection stays where binding left it.
            WebAPI.AddFolders(Global.SelectedProject.NavigateURL, txtNewSet.Text.Trim(), null, Global.SelectedProject.ProjectId.ToString(), zoneSessionId);
            LoadDrawingSets(txtNewSet.Text.Trim());
            txtNewSet.Text = string.Empty;
        }

        private void Publish()
        {
            FolderDetails drawingSet = cmbDrawingSets.SelectedItem as FolderDetails;
            if (drawingSet == null)
            {
                new FrmError(new[] { "No drawing set", "Please select or add a drawing set." }).ShowDialog(this);
                return;
            }
            // The saved options are looked up by the drive file id in the drive folder. A drawing
            // with no saved options publishes with the defaults of a new Settings.
            string drive = Common.GetDrive(Global.DType, Global.Version);
            DriveFileInfo driveFileInfo = DriveFileInfo.GetFileInfo(Path.GetFileName(document.Name), Global.SelectedProject.ProjectId, Global.SelectedFolderId, Common.GetFileTrackingPath(Global.DType, Global.Version));
            Settings settings = Settings.GetSettings(driveFileInfo.FileId, drive) ?? new Settings();
            // FolderId and DrawingFolderId both name the chosen set. RefContentId ties the publish
            // to the drawing's own drive file. OverWrite false asks the server not to replace an
            // existing item.
            ExtractSheetInput input = new ExtractSheetInput
            {
                SessionId = Global.TokenId,
                Project = Global.SelectedProject,
                FileName = Path.GetFileName(document.Name),
                Filelocation = Global.DType.ToString(),
                FolderId = drawingSet.Id.ToString(),
                OverWrite = false,
                RefContentId = driveFileInfo.FileId,
                SplitDocument = chkSplit.Checked,
                DrawingFolderId = drawingSet.Id.ToString(),
                DrawingFolderName = drawingSet.Name,
                IsCreateLocation = settings.IsLocationHierarchyChecked,
                IsOverlayLocation = settings.IsOverlayChecked,
                IsRevision = settings.IsRevisionChecked
            };
            string errorMessage;
            ResultsWithStatusCode<ItemDetails> result;
            // FileShare.ReadWrite lets the file be read while the CAD host still holds it open.
            using (FileStream stream = File.Open(document.Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                result = WebAPI.SaveFile(stream, input, Global.DType, out errorMessage);
            // Only a non-null result with Success status counts; anything else shows errorMessage
            // as SaveFile returned it.
            if (result != null && result.Status == StatusCode.Success)
            {
                new FrmError(new[] { "File publish", "File has been successfully published to " + drawingSet.Name }).ShowDialog(this);
                Close();
            }
            else
            {
                new FrmError(new[] { "Failed to Publish", "Unable to publish file in ZalteLin drive. Error: " + errorMessage }).ShowDialog(this);
            }
        }
    }
}
