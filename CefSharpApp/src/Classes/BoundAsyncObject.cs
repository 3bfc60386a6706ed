/*
 * Handles calls from page script, which reaches this object under the name boundAsync that
 * WebBrowser registers. Most methods put what the page chose into a ResultsWithStatusCode envelope
 * with a SUCCESS status and an action name. They serialize it to JSON and pass it to
 * WebBrowser.sendMessage, which forwards it to the host window in Global.hostHwnd. After sending,
 * every method except loginSuccess and resizewindowTo closes Global.webBrowser, which ends the
 * run.
 */
using CefSharpApp.UI;
using Newtonsoft.Json;
using IxraTor.API;
using IxraTor.Enums;
using System.Drawing;

namespace CefSharpApp.Classes
{
    public class BoundAsyncObject
    {
        public void resizewindowTo(int height, int width)
        {
            Size classSize = new Size(width, height);
        }

        /// <summary>
        /// A null or empty token does nothing. Otherwise the host gets the token first, in a
        /// message tagged Login. The same window then loads the project picker for that token, so
        /// it stays open for the next step.
        /// </summary>
        public void loginSuccess(string tokenId)
        {

            if (!string.IsNullOrEmpty(tokenId))
            {
                Login login = new Login();
                login.TokenId = tokenId;

                ResultsWithStatusCode<Login> response = new ResultsWithStatusCode<Login>
                {
                    Data = login,
                    Message = ActionPharse.Login.ToString(),
                    Status = StatusCode.SUCCESS,

                };
                WebBrowser.sendMessage(JsonConvert.SerializeObject(response), WebBrowser.handleValue);
                WebBrowser.LoadUrl(WebAPI.GetProjectPickerUrl(tokenId));

            }

        }

        public void selectedProject(long projectId, string projectUId, string projectName,string redirectUrl)
        {
            Project project = new Project();
            project.ProjectId = projectId;
            project.ProjectUId = projectUId;
            project.ProjectName = projectName;
            project.NavigateURL = redirectUrl;

            if (project != null)
            {
                ResultsWithStatusCode<Project> response = new ResultsWithStatusCode<Project>
                {
                    Data = project,
                    Message = ActionPharse.SelectProject.ToString(),
                    Status = StatusCode.SUCCESS

                };
                WebBrowser.sendMessage(JsonConvert.SerializeObject(response), WebBrowser.handleValue);
                // Closing the form raises FormClosed, which sends a further close: message and
                // shuts Cef down, so the host receives this JSON before that message.
                Global.webBrowser.Close();
            }
        }

        public void selectedFiles(long id, string fileName, string md5, string type, string fileType, long folderId, long refContentId)
        {
            ItemDetails item = new ItemDetails();
            item.id = id;
            item.FileName = fileName;
            item.MD5 = md5;
            item.FolderId = folderId;
            item.Type = type;
            item.FileType = fileType;

            // A refContentId of zero or less is not copied, so RefContentId keeps whatever value
            // ItemDetails starts with.
            if(refContentId > 0)
            {
                item.RefContentId = refContentId;
            }

            ResultsWithStatusCode<ItemDetails> response = new ResultsWithStatusCode<ItemDetails>
            {
                Data = item,
                Message = ActionPharse.OpenFile.ToString(),
                Status = StatusCode.SUCCESS

            };
            WebBrowser.sendMessage(JsonConvert.SerializeObject(response), WebBrowser.handleValue);
            Global.webBrowser.Close();
        }

        public void saveAsProject(string folderId, string fileName, bool isSaveAs)
        {

            FileSaveAs fileSaveAs = new FileSaveAs();
            fileSaveAs.fileName = fileName;
            // folderId arrives from the page as a string, unlike the long ids that selectedFiles
            // takes.
            fileSaveAs.folderId = folderId;
            ResultsWithStatusCode<FileSaveAs> response = new ResultsWithStatusCode<FileSaveAs>
            {
                Data = fileSaveAs,
                Message = ActionPharse.SaveAs.ToString(),
                Status = StatusCode.SUCCESS

            };
            WebBrowser.sendMessage(JsonConvert.SerializeObject(response), WebBrowser.handleValue);
            Global.webBrowser.Close();
        }

        public void selected2DOptions(bool split, string folderName, string folderId)
        {
            // The three page values go straight into the payload, with no check for empty folder
            // names or ids.
            ResultsWithStatusCode<ExtractSheetInput> response = new ResultsWithStatusCode<ExtractSheetInput>
            {
                Data = new ExtractSheetInput()
                {
                    SplitDocument = split,
                    DrawingFolderName = folderName,
                    DrawingFolderId = folderId
                },
                Message = ActionPharse.Select2DOptions.ToString(),
                Status = StatusCode.SUCCESS

            };
            WebBrowser.sendMessage(JsonConvert.SerializeObject(response), WebBrowser.handleValue);
            Global.webBrowser.Close();
        }

        public void closeWindow()
        {
            // Sends the plain text Close rather than JSON, so the host has to tell this message
            // apart from the JSON envelopes.
            WebBrowser.sendMessage("Close", WebBrowser.handleValue);
            Global.webBrowser.Close();
        }
    }
}
