/*
 * Edits the four publishing options kept for the active drawing's drive file. The constructor
 * finds the drawing's tracking record. If the drawing has a drive file id, the constructor loads
 * its saved options, or a fresh Settings keyed to that id, into the check boxes. Otherwise every
 * control is disabled and a hint is shown. Save copies the boxes back into that same Settings
 * object, writes it to the drive folder and closes the form.
 */
using AutoCADApp = Autodesk.AutoCAD.ApplicationServices.Core;
using IxraTor;
using IxraTor.Classes;
using IxraTor.Static;
using System.Drawing;
using TalveZo.UI.Errors;
using System.IO;
using System.Windows.Forms;

namespace TalveZo.UI
{
    /// <summary>
    /// Publishing options of the active drawing's drive file, saved per file id in the drive folder.
    /// </summary>
    public class FrmSettings : Form
    {
        private readonly CheckBox chkLocationHierarchy = new CheckBox { Text = "Create location hierarchy" };
        private readonly CheckBox chkOverlay = new CheckBox { Text = "Overlay location" };
        private readonly CheckBox chkRevision = new CheckBox { Text = "Revision sheets" };
        private readonly CheckBox chkIncludeAllSheet = new CheckBox { Text = "Include all sheets" };
        private readonly Settings settings;

        public FrmSettings()
        {
            Label lblTitle = new Label { AutoSize = true, Text = "Settings", Location = new Point(16, 12), Font = new Font("Berlin Sans FB", 12F, FontStyle.Bold) };
            Controls.Add(lblTitle);
            int top = 44;
            // The boxes are stacked 26 px apart from y 44, so after four of them top is 148. The
            // buttons then sit at 158, and the client height is 220.
            foreach (CheckBox checkBox in new[] { chkLocationHierarchy, chkOverlay, chkRevision, chkIncludeAllSheet })
            {
                checkBox.AutoSize = true;
                checkBox.Location = new Point(20, top);
                checkBox.Font = new Font("Berlin Sans FB", 9.75F);
                Controls.Add(checkBox);
                top += 26;
            }

            // Null when no project is selected or no drawing is active; both cases are treated as
            // an unsaved drawing below.
            DriveFileInfo driveFileInfo = Global.SelectedProject == null || AutoCADApp.Application.DocumentManager.MdiActiveDocument == null ? null
                : DriveFileInfo.GetFileInfo(Path.GetFileName(AutoCADApp.Application.DocumentManager.MdiActiveDocument.Name), Global.SelectedProject.ProjectId, Global.SelectedFolderId, Common.GetFileTrackingPath(Global.DType, Global.Version));
            Button btnSave = FrmError.Style(new Button { Location = new Point(236, top + 10) }, "Save");
            Button btnCancel = FrmError.Style(new Button { Location = new Point(344, top + 10) }, "Cancel");
            Controls.Add(btnSave);
            Controls.Add(btnCancel);
            btnCancel.Click += (s, e) => Close();
            btnSave.Click += (s, e) => SaveSettings();

            // A record with FileId 0 or less counts as not saved to the drive.
            if (driveFileInfo == null || driveFileInfo.FileId <= 0)
            {
                // Options belong to a drive file, so a drawing not yet saved to the drive has none.
                Controls.Add(new Label { AutoSize = true, Text = "Save the drawing to ZalteLin drive to set its options.", Location = new Point(16, top + 44) });
                // settings stays null on this path, and disabling Save keeps SaveSettings from
                // running against it.
                btnSave.Enabled = false;
                foreach (CheckBox checkBox in new[] { chkLocationHierarchy, chkOverlay, chkRevision, chkIncludeAllSheet })
                    checkBox.Enabled = false;
            }
            else
            {
                // With no saved options, a new Settings carries the file id so that saving stores
                // it under this file.
                settings = Settings.GetSettings(driveFileInfo.FileId, Common.GetDrive(Global.DType, Global.Version)) ?? new Settings { ZalteLinFileId = driveFileInfo.FileId };
                chkLocationHierarchy.Checked = settings.IsLocationHierarchyChecked;
                chkOverlay.Checked = settings.IsOverlayChecked;
                chkRevision.Checked = settings.IsRevisionChecked;
                chkIncludeAllSheet.Checked = settings.IsIncludeAllSheetChecked;
            }

            BackColor = Color.White;
            ClientSize = new Size(460, top + 72);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Settings";
        }

        /// <summary>
        /// Needs settings to be non-null, so it runs only when the constructor found a drive file.
        /// </summary>
        private void SaveSettings()
        {
            settings.IsLocationHierarchyChecked = chkLocationHierarchy.Checked;
            settings.IsOverlayChecked = chkOverlay.Checked;
            settings.IsRevisionChecked = chkRevision.Checked;
            settings.IsIncludeAllSheetChecked = chkIncludeAllSheet.Checked;
            Settings.SaveSettings(settings, Common.GetDrive(Global.DType, Global.Version));
            Close();
        }
    }
}
