using IxraTor.API;
using IxraTor.Enums;
using TalveZo.UI;

namespace IxraTor.Static
{
    /// <summary>
    /// Process-wide session state of the CAD add-in: the sign-in token, the selected project,
    /// folder and content ids, and the helper browser's start.
    /// </summary>
    public static class Global
    {
        public static string Version = "2024";
        public static DrawingType DType = DrawingType.Drawing;
        public static MessageHandler messagehandler = new MessageHandler();
        public static string TokenId = string.Empty;
        public static Project SelectedProject = null;
        public static long SelectedFolderId = 0;
        public static long refSelectedContentId = 0;

        /// <summary>
        /// Starts the helper browser. Its arguments are positional and separated by spaces, in the
        /// order the helper reads for the phase word sent.
        /// </summary>
        public static void ExecuteBrowserProcess(ActionPharse action, string fileName)
        {
            string handle = messagehandler.Handle.ToString();
            string arguments = string.Format("{0} {1} {2}", handle, DType, ActionPharse.None);
            if (action == ActionPharse.SelectProject)
            {
                arguments = string.Format("{0} {1} {2} {3}", handle, DType, ActionPharse.Login, TokenId);
            }
            else if (action == ActionPharse.SelectFile)
            {
                arguments = string.Format("{0} {1} {2} {3} {4} {5} {6}", handle, DType, ActionPharse.OpenFile, TokenId, SelectedProject.ProjectId, SelectedProject.ProjectUId, SelectedProject.NavigateURL);
            }
            else if (action == ActionPharse.SaveAs)
            {
                arguments = string.Format("{0} {1} {2} {3} {4} {5} {6} {7} {8}", handle, DType, ActionPharse.SaveAs, TokenId, SelectedProject.ProjectId, SelectedProject.ProjectUId, SelectedProject.NavigateURL, DType, fileName);
            }
            else if (action == ActionPharse.IQSketch)
            {
                arguments = string.Format("{0} {1} {2} {3} {4} {5} {6}", handle, DType, ActionPharse.Extract_2D, TokenId, refSelectedContentId, SelectedProject.NavigateURL, SelectedProject.ProjectUId);
            }
            Common.StartCEFProcess(arguments);
        }
    }
}
