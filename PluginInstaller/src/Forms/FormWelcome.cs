using PluginInstaller.AutoCAD;
using PluginInstaller.Helper;
using PluginInstaller.Revit;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PluginInstaller.Forms
{
    public partial class FormWelcome : Form
    {
        public FormWelcome()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            FormError errorForm = new FormError();
            errorForm.ShowDialog();
        }
        private void btnWelcomeCancel_Click(object sender, EventArgs e)
        {
            FormError errorForm = new FormError();
            errorForm.ShowDialog();
        }
        #region Form Load
        /// <summary>
        /// Only the welcome panel is shown at start, since all four panels overlap.
        /// </summary>
        private void formWelcome_Load(object sender, EventArgs e)
        {
            pnlWelcome.Visible = true;
            pnlSelectCadSoftware.Visible = false;
            pnlInstall.Visible = false;
            pnlFinal.Visible = false;
            // The install worker shows the final panel through pnlFinal.Invoke, which reaches the
            // UI thread only once the panel has a window (Mono runs it on the worker otherwise).
            IntPtr finalPanelWindow = pnlFinal.Handle;
        }
        #endregion

        #region Welcome Panel
        private void btnWelcomeNext_Click(object sender, EventArgs e)
        {
            pnlSelectCadSoftware.Visible = true;
            pnlWelcome.Visible = false;
            // Check AutoCAD/Revit Running or not
            // If running, show alert to close them. 
            if (AutodeskProcesses.check_process())
            {
                FormProcess processForm = new FormProcess();
                processForm.ShowDialog();
            }
            SetAutodeskCheckList(Utilities.CheckAvailableAutodeskSoftware());
        }
        #endregion

        #region Select Autodesk Panel
        private void btnSelectCadSoftwareCancel_Click(object sender, EventArgs e)
        {
            // The list box is hidden only when no supported product was found. In that case Cancel
            // exits at once and skips the confirm dialog.
            if (!cadCheckListBox.Visible)
            {
                // close the process if no autodesk products found. 
                Environment.Exit(0);
            }
            else
            {
                FormError errorForm = new FormError();
                errorForm.ShowDialog();
            }
        }
        private void SetAutodeskCheckList(Dictionary<string, string> autodeskSoftware)
        {
            cadCheckListBox.Items.Clear();
            // A null result counts the same as an empty one.
            if (autodeskSoftware == null || autodeskSoftware.Count == 0)
            {
                lblNoCadMessage.Visible = true;
                cadCheckListBox.Visible = false;
            }
            else
            {
                string[] items = System.Linq.Enumerable.ToArray(autodeskSoftware.Keys);
                cadCheckListBox.Items.AddRange(items);
            }
        }
        private void cadCheckListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The button stays disabled unless at least one item is checked.
            btnSelectCadSoftwareInstall.Enabled = false;
            for (int i = 0; i < cadCheckListBox.Items.Count; i++)
            {
                if (cadCheckListBox.GetItemCheckState(i) == CheckState.Checked)
                {
                    btnSelectCadSoftwareInstall.Enabled = true;
                    return;
                }
            }
            btnSelectCadSoftwareInstall.Enabled = false;
        }
        private void cadCheckListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The new check state is set only after this event, so the button is updated once it
            // is, whether the check came from a click or from the keyboard.
            BeginInvoke(new Action(() => cadCheckListBox_SelectedIndexChanged(sender, e)));
        }
        private void btnSelectCadSoftwareInstall_Click(object sender, EventArgs e)
        {
            pnlSelectCadSoftware.Visible = false;
            pnlInstall.Visible = true;
        }
        #endregion

        #region Install Panel
        private void btnInstallCancel_Click(object sender, EventArgs e)
        {
            FormError errorForm = new FormError();
            errorForm.ShowDialog();
        }
        private void backgroundWorkerInstaller_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Show the current process
            progressBarInstall.Value = e.ProgressPercentage;
        }
        /// <summary>
        /// Runs on the worker thread, so every control read and write goes through Invoke.
        /// </summary>
        private void backgroundWorkerInstaller_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            int value = 0;
            backgroundWorkerInstaller.ReportProgress(value);
            Dictionary<string, string> autodeskSoftware = Utilities.CheckAvailableAutodeskSoftware();
            string installDir = null;
            List<string> checkedItems = (List<string>)cadCheckListBox.Invoke(new Func<List<string>>(() => System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<string>(cadCheckListBox.CheckedItems))));

            // Install plugin for each selected software
            foreach (string checkedItem in checkedItems)
            {
                // The product list is scanned again rather than reused from the select panel. A
                // checked name with no directory now leaves installDir null and is skipped with no
                // progress step.
                autodeskSoftware.TryGetValue(checkedItem, out installDir);
                if (installDir != null)
                {
                    // Update process panel to show the application for which plugin is being installed
                    Action showCheckedItem = new Action(() => lblInstallCadSoftware.Text = checkedItem);
                    lblInstallCadSoftware.Invoke(showCheckedItem);

                    // Each install adds an equal integer share, so rounding can leave the bar
                    // short of 100. For example, three items add 33 each and end at 99.
                    value += (100 / checkedItems.Count);
                    backgroundWorkerInstaller.ReportProgress(value);

                    // One name can match both the AutoCAD test and the Revit test, because these
                    // are two separate ifs and not an else-if.
                    if (checkedItem.Contains("AutoCAD"))
                    {
                        if (!AutoCADInstall.InstallForAutoCAD(checkedItem, installDir))
                            MessageBox.Show("Error! Unable to install plugin for " + checkedItem + ".\nPlease contact ZalteLin.com");
                    }

                    if(checkedItem.Contains("Revit"))
                    {
                        if(!RevitInstall.InstallForRevit(checkedItem, installDir))
                            MessageBox.Show("Error! Unable to install plugin for " + checkedItem + ".\nPlease contact ZalteLin.com");
                    }
                }
            }
            // The final panel is shown only after every checked item has been tried. A failed
            // install shows a message box but does not stop the loop.
            Action act = new Action(() => pnlInstall.Visible = false);
            pnlInstall.Invoke(act);
            act = new Action(() => pnlFinal.Visible = true);
            pnlFinal.Invoke(act);
        }
        /// <summary>
        /// The install starts when the panel becomes visible, not from the Install click. Each time
        /// the panel is shown again, RunWorkerAsync is called once more.
        /// </summary>
        private void pnlInstall_VisibleChanged(object sender, EventArgs e)
        {
            if (pnlInstall.Visible)
            {
                backgroundWorkerInstaller.WorkerReportsProgress = true;
                backgroundWorkerInstaller.RunWorkerAsync();
            }
        }
        #endregion

        #region Final Panel
        private void btnFinalExit_Click(object sender, EventArgs e)
        {
            Environment.Exit(0);
        }
        #endregion
    }
}
