using Autodesk.Windows;
using TalveZo.CADCommands;

namespace TalveZo.Helper.Ribbon
{
    /// <summary>
    /// Switches buttons between their logged-in and logged-out looks.
    /// </summary>
    public class RibbonButtonState
    {
        /// <summary>
        /// Logged in: the login button logs out.
        /// </summary>
        public static void UpdateLoginButton(RibbonButton button)
        {
            button.Text = "Log-out";
            button.CommandHandler = new CmdDisconnect();
            button.IsEnabled = true;
        }

        public static void UpdateLogoutButton(RibbonButton button)
        {
            button.Text = "Log-in";
            button.CommandHandler = new CmdConnect();
            button.IsEnabled = true;
        }

        public static void ChangeRibbonButtonState(RibbonButton button, bool enabled)
        {
            button.IsEnabled = enabled;
        }
    }
}
