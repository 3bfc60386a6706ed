using Autodesk.Windows;
using TalveZo.CADCommands;
using IxraTor.Static;

namespace TalveZo.Helper.Ribbon
{
    /// <summary>
    /// Builds and updates the plugin's ribbon tab. Every method returns at once when
    /// Plugin.ZalteLinRibbonTab is null, so calling them before the tab exists does nothing.
    /// </summary>
    public class SetRibbons
    {
        /// <summary>
        /// Rebuilds the tab from nothing. Only login and settings start enabled; the file buttons
        /// are created disabled and their panel is hidden until login.
        /// </summary>
        public static void SetStartingRibbon()
        {
            RibbonTab tab = Plugin.ZalteLinRibbonTab;
            if (tab == null)
            {
                return;
            }

            // Clearing first keeps a repeated call from stacking duplicate panels on the tab.
            tab.Panels.Clear();

            RibbonPanelSource connectionPanel = new RibbonPanelSource();
            connectionPanel.Title = "Connection";

            RibbonPanel panel = new RibbonPanel();
            panel.Source = connectionPanel;
            tab.Panels.Add(panel);

            RibbonButton loginButton = GetRibbonButtons.GetLoginButton(true);
            connectionPanel.Items.Add(loginButton);

            // add File Operation buttons
            RibbonPanelSource fileOperationsPanelSource = new RibbonPanelSource();
            fileOperationsPanelSource.Title = "File Operations";

            RibbonButton selectProjectButton = GetRibbonButtons.GetSelectProjectButton(false);
            RibbonButton openFileButton = GetRibbonButtons.GetOpenFileButton(false);

            RibbonRowPanel row1 = new RibbonRowPanel();
            row1.Items.Add(selectProjectButton);
            row1.Items.Add(openFileButton);

            fileOperationsPanelSource.Items.Add(row1);

            RibbonButton saveFileButton = GetRibbonButtons.GetSaveDrawingButton(false);
            RibbonButton saveAsButton = GetRibbonButtons.GetSaveAsButton(false);
            RibbonButton iqSketchButton = GetRibbonButtons.GetIQSketchButton(false);
            RibbonButton publishButton = GetRibbonButtons.GetPublishButton(false);

            RibbonRowPanel row2 = new RibbonRowPanel();
            row2.Items.Add(saveFileButton);
            row2.Items.Add(saveAsButton);
            row2.Items.Add(iqSketchButton);
            row2.Items.Add(publishButton);

            fileOperationsPanelSource.Items.Add(row2);

            RibbonPanel filePanel = new RibbonPanel();
            // The file panel is later found by its source's AutomationName, not by this Id, so the
            // Title "File Operations" must stay in step with the lookups in the methods below.
            filePanel.Id = "File_Operations_Id";
            // Hidden until SetAfterLoginRibbon makes it visible, so a logged-out user never sees
            // the file buttons.
            filePanel.IsVisible = false;
            filePanel.Source = fileOperationsPanelSource;

            tab.Panels.Add(filePanel);

            // add settings panel
            RibbonPanelSource panelSource = new RibbonPanelSource();
            panelSource.Title = "Settings";

            RibbonButton settingsButton = GetRibbonButtons.GetSettingsButton(true);

            RibbonRowPanel rowSettings = new RibbonRowPanel();
            rowSettings.Items.Add(settingsButton);
            panelSource.Items.Add(rowSettings);

            RibbonPanel ribPanel = new RibbonPanel();
            ribPanel.Source = panelSource;
            tab.Panels.Add(ribPanel);
        }

        /// <summary>
        /// Shows the file panel, switches the login button to its logged-in look and enables
        /// project selection. Open, save, sketch and publish stay disabled until a project is
        /// chosen.
        /// </summary>
        public static void SetAfterLoginRibbon()
        {
            RibbonTab tab = Plugin.ZalteLinRibbonTab;
            if (tab == null)
            {
                return;
            }

            foreach (RibbonPanel panel in tab.Panels)
            {
                // Matches the panel by its source's AutomationName, which has to equal the "File
                // Operations" title set in SetStartingRibbon.
                if (panel.Source.AutomationName == "File Operations")
                {
                    panel.IsVisible = true;
                    break;
                }
            }

            // Buttons are looked up by these exact strings, so they must match the ids assigned in
            // GetRibbonButtons. A missing button ends the method early, leaving every later button
            // unchanged.
            RibbonButton loginButton = (RibbonButton)tab.FindItem("Log-in Button");
            if (loginButton == null)
            {
                return;
            }
            RibbonButtonState.UpdateLoginButton(loginButton);

            RibbonButton selectProjectButton = (RibbonButton)tab.FindItem("SelectProject Button");
            if (selectProjectButton == null)
            {
                return;
            }
            RibbonButtonState.ChangeRibbonButtonState(selectProjectButton, true);
        }

        /// <summary>
        /// Enables the five project-dependent buttons in order. The first one not found stops the
        /// method, so the buttons after it stay disabled.
        /// </summary>
        public static void SetAfterSelectProjectRibbon()
        {
            RibbonTab tab = Plugin.ZalteLinRibbonTab;
            if (tab == null)
            {
                return;
            }

            RibbonButton openFileButton = (RibbonButton)tab.FindItem("OpenFile Button");
            if (openFileButton == null)
            {
                return;
            }
            RibbonButtonState.ChangeRibbonButtonState(openFileButton, true);

            RibbonButton saveFileButton = (RibbonButton)tab.FindItem("SaveFile Button");
            if (saveFileButton == null)
            {
                return;
            }
            RibbonButtonState.ChangeRibbonButtonState(saveFileButton, true);

            RibbonButton saveAsButton = (RibbonButton)tab.FindItem("SaveAs Button");
            if (saveAsButton == null)
            {
                return;
            }
            RibbonButtonState.ChangeRibbonButtonState(saveAsButton, true);

            RibbonButton iqSketchButton = (RibbonButton)tab.FindItem("IQSketch Button");
            if (iqSketchButton == null)
            {
                return;
            }
            RibbonButtonState.ChangeRibbonButtonState(iqSketchButton, true);

            RibbonButton publishButton = (RibbonButton)tab.FindItem("Publish Button");
            if (publishButton == null)
            {
                return;
            }
            RibbonButtonState.ChangeRibbonButtonState(publishButton, true);
        }

        /// <summary>
        /// Reverses login: hides the file panel, restores the login button and disables every
        /// project button. As in the other methods, a missing button stops the remaining updates.
        /// </summary>
        public static void SetAfterLogoutRibbon()
        {
            RibbonTab tab = Plugin.ZalteLinRibbonTab;

            if (tab == null)
            {
                return;
            }

            foreach (RibbonPanel panel in tab.Panels)
            {
                if (panel.Source.AutomationName == "File Operations")
                {
                    panel.IsVisible = false;
                    break;
                }
            }

            RibbonButton loginButton = (RibbonButton)tab.FindItem("Log-in Button");
            if (loginButton == null)
            {
                return;
            }
            RibbonButtonState.UpdateLogoutButton(loginButton);

            RibbonButton selectProjectButton = (RibbonButton)tab.FindItem("SelectProject Button");
            if (selectProjectButton == null)
            {
                return;
            }
            RibbonButtonState.ChangeRibbonButtonState(selectProjectButton, false);

            RibbonButton openFileButton = (RibbonButton)tab.FindItem("OpenFile Button");
            if (openFileButton == null)
            {
                return;
            }
            RibbonButtonState.ChangeRibbonButtonState(openFileButton, false);

            RibbonButton saveFileButton = (RibbonButton)tab.FindItem("SaveFile Button");
            if (saveFileButton == null)
            {
                return;
            }
            RibbonButtonState.ChangeRibbonButtonState(saveFileButton, false);

            RibbonButton saveAsButton = (RibbonButton)tab.FindItem("SaveAs Button");
            if (saveAsButton == null)
            {
                return;
            }
            RibbonButtonState.ChangeRibbonButtonState(saveAsButton, false);

            RibbonButton iqSketchButton = (RibbonButton)tab.FindItem("IQSketch Button");
            if (iqSketchButton == null)
            {
                return;
            }
            RibbonButtonState.ChangeRibbonButtonState(iqSketchButton, false);

            RibbonButton publishButton = (RibbonButton)tab.FindItem("Publish Button");
            if (publishButton == null)
            {
                return;
            }
            RibbonButtonState.ChangeRibbonButtonState(publishButton, false);
        }

        /// <summary>
        /// Sets IsEnabled on all seven buttons to enabled. Unlike the methods above, a missing
        /// button is skipped rather than ending the method. The file panel is shown or hidden
        /// with them.
        /// </summary>
        public static void DisableEnable(bool enabled)
        {
            RibbonTab tab = Plugin.ZalteLinRibbonTab;

            if (tab == null)
            {
                return;
            }

            foreach (RibbonPanel panel in tab.Panels)
            {
                if (panel.Source.AutomationName == "File Operations")
                {
                    panel.IsVisible = enabled;
                    break;
                }
            }

            RibbonButton loginButton = (RibbonButton)tab.FindItem("Log-in Button");
            if (loginButton != null)
            {
                loginButton.IsEnabled = enabled;
            }
            RibbonButton selectProjectButton = (RibbonButton)tab.FindItem("SelectProject Button");
            if (selectProjectButton != null)
            {
                selectProjectButton.IsEnabled = enabled;
            }

            RibbonButton openFileButton = (RibbonButton)tab.FindItem("OpenFile Button");
            if (openFileButton != null)
            {
                openFileButton.IsEnabled = enabled;
            }

            RibbonButton saveFileButton = (RibbonButton)tab.FindItem("SaveFile Button");
            if (saveFileButton != null)
            {
                saveFileButton.IsEnabled = enabled;
            }

            RibbonButton saveAsButton = (RibbonButton)tab.FindItem("SaveAs Button");
            if (saveAsButton != null)
            {
                saveAsButton.IsEnabled = enabled;
            }

            RibbonButton iqSketchButton = (RibbonButton)tab.FindItem("IQSketch Button");
            if (iqSketchButton != null)
            {
                iqSketchButton.IsEnabled = enabled;
            }

            RibbonButton publishButton = (RibbonButton)tab.FindItem("Publish Button");
            if (publishButton != null)
            {
                publishButton.IsEnabled = enabled;
            }

        }
    }
}
