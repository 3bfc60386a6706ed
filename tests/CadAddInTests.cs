/*
 * Drives the CAD add-in end to end against the shared drive server fixture. Tests sign in, then
 * feed JSON results into the add-in's hidden message window the way the browser helper would. They
 * then check ribbon state, local drawing files, tracking records and what the server stored.
 * FromHelper is the only path for helper results, and the Global state it changes (TokenId,
 * SelectedProject, SelectedFolderId) carries from one step of a test to the next. The drive
 * collection keeps these tests from running in parallel with the other classes that share the
 * fixture.
 */
using Autodesk.Windows;
using IxraTor;
using IxraTor.API;
using IxraTor.Classes;
using IxraTor.Enums;
using IxraTor.Static;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TalveZo;
using TalveZo.CADCommands;
using TalveZo.Helper.Ribbon;
using TalveZo.UI;
using Xunit;
using Cad = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Tests
{
    [Collection("drive")]
    public class CadAddInTests
    {
        /// <summary>
        /// Shared server fixture; SignIn gives the token the tests put in Global.TokenId or send as
        /// a Login result.
        /// </summary>
        private readonly DriveServerFixture drive;
        public CadAddInTests(DriveServerFixture drive) { this.drive = drive; }

        /// <summary>
        /// The fixture's project, which the messages and lookups below treat as project id 1 with
        /// uid P-0001 at localhost:44380.
        /// </summary>
        private static readonly Project Tower = DriveServerFixture.Tower;

        /// <summary>Hands the add-in's hidden window a helper result, as the helper's SendMessage does.</summary>
        private static void FromHelper(string json)
        {
            // 8192 is the same message size the helper's own replies carry; the helper window
            // ignores messages of any other size, as HelperBrowserTests shows.
            HostWindow.Send(Global.messagehandler.Handle, json, 8192);
            // Deliver flushes queued copy-data messages, so the handler has run and Global state
            // has changed before the caller's next assertion.
            Win32.CopyDataSpool.Deliver();
        }

        private static string NewDrawing()
        {
            // An eight-hex-character suffix keeps drawings from different runs and tests apart,
            // e.g. Plan3f9a0c12.dwg.
            var path = Path.Combine(Path.GetTempPath(), "Plan" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".dwg");
            File.WriteAllText(path, "LINE 0,0 10,10");
            // Opening it makes it the active document, which the Save As, save and publish
            // commands act on.
            Cad.DocumentManager.AppContextOpenDocument(path);
            return path;
        }

        /// <summary>
        /// Sets the session directly instead of through a Login message, starting in folder 0.
        /// </summary>
        private void SignIn()
        {
            Global.TokenId = drive.SignIn();
            Global.SelectedProject = Tower;
            Global.SelectedFolderId = 0;
        }

        [Fact]
        public void RibbonFollowsLoginProjectAndLogout()
        {
            // The second window plays the helper's window, whose handle the add-in learns from an
            // hwnd: message further down.
            using (new HostWindow())
            using (var helper = new HostWindow())
            {
                // Before login the file panel is hidden and the login button runs CmdConnect.
                new Plugin().Initialize();
                var tab = Plugin.ZalteLinRibbonTab;
                var filePanel = tab.Panels.Single(p => p.Source.Title == "File Operations");
                var login = (RibbonButton)tab.FindItem("Log-in Button");
                Assert.False(filePanel.IsVisible);
                Assert.IsType<CmdConnect>(login.CommandHandler);

                var token = drive.SignIn();
                // A Login result stores the token, shows the file panel and swaps the button to
                // CmdDisconnect; Publish stays disabled until a project is chosen.
                FromHelper("{\"status\":200,\"data\":{\"TokenId\":\"" + token + "\"},\"message\":\"Login\"}");
                Assert.Equal(token, Global.TokenId);
                Assert.True(filePanel.IsVisible);
                Assert.IsType<CmdDisconnect>(login.CommandHandler);
                Assert.True(tab.FindItem("SelectProject Button").IsEnabled);
                Assert.False(tab.FindItem("Publish Button").IsEnabled);

                // A SelectProject result sets Global.SelectedProject and enables every file
                // button, Publish included.
                FromHelper("{\"status\":200,\"data\":{\"ProjectId\":1,\"ProjectUId\":\"P-0001\",\"ProjectName\":\"Tower\",\"NavigateURL\":\"localhost:44380\"},\"message\":\"SelectProject\"}");
                Assert.Equal("P-0001", Global.SelectedProject.ProjectUId);
                Assert.True(new[] { "OpenFile Button", "SaveFile Button", "SaveAs Button", "IQSketch Button", "Publish Button" }.All(id => tab.FindItem(id).IsEnabled));

                // The helper window has closed: Log-out's "LogOut" must not reach the next one on its handle.
                FromHelper("hwnd:" + helper.Handle);
                FromHelper("close:");
                // Running the button's handler logs out: the panel hides, the handler becomes
                // CmdConnect again and the selected project is cleared.
                login.CommandHandler.Execute(null);
                Assert.Empty(helper.Texts());
                Assert.False(filePanel.IsVisible);
                Assert.IsType<CmdConnect>(login.CommandHandler);
                Assert.Null(Global.SelectedProject);
                Assert.False(tab.FindItem("OpenFile Button").IsEnabled);
            }
        }

        [Fact]
        public void SaveAsThenSaveUploadTheDrawingAndTrackIt()
        {
            // AnswerDialogs records the text of each dialog in seen and answers it, so a test can
            // check which messages the commands raised.
            var seen = new List<string>();
            using (HostWindow.AnswerDialogs(seen))
            {
                SignIn();
                var drawing = NewDrawing();
                var name = Path.GetFileNameWithoutExtension(drawing);
                // A SaveAs result with folder 101 makes the add-in save the active drawing into
                // the local drive folder and upload it to that folder.
                FromHelper("{\"status\":200,\"data\":{\"folderId\":\"101\",\"fileName\":\"" + name + "\"},\"message\":\"SaveAs\"}");

                // Local copies live under Common.GetDrive for the drawing type and year, ending in
                // ZalteLin/Drawing/2024 as CoreTests checks.
                var local = Path.Combine(Common.GetDrive(DrawingType.Drawing, "2024"), name + ".dwg");
                Assert.Equal(local, Cad.DocumentManager.MdiActiveDocument.Name);
                // The tracking record ties name, project 1 and folder 101 to the drive file id;
                // matching the downloaded MD5 with the local hash shows the uploaded bytes are the
                // saved ones.
                var record = DriveFileInfo.GetFileInfo(name + ".dwg", 1, 101, Common.GetFileTrackingPath(DrawingType.Drawing, "2024"));
                Assert.Equal(WebAPI.DownloadFile(record.FileId, Global.TokenId, "P-0001").MD5, Md5(local));
                Assert.Contains("File upload", seen);
                Assert.False(File.Exists(Path.ChangeExtension(local, ".bmp")));

                // Save of a tracked drawing in the drive folder overwrites the same drive file.
                File.AppendAllText(local, "CIRCLE 5,5 3");
                // CmdSaveFile finds the tracking record and uploads over its file id, so the id
                // stays the same while the hash follows the appended text.
                new CmdSaveFile().Execute(null);
                Assert.Equal(record.FileId, DriveFileInfo.GetFileInfo(name + ".dwg", 1, 101, Common.GetFileTrackingPath(DrawingType.Drawing, "2024")).FileId);
                Assert.Equal(WebAPI.DownloadFile(record.FileId, Global.TokenId, "P-0001").MD5, Md5(local));

                // No folder chosen: saved to folder 0.
                FromHelper("{\"status\":200,\"data\":{\"folderId\":null,\"fileName\":\"" + name + "Top\"},\"message\":\"SaveAs\"}");
                // A null folderId is recorded under folder 0.
                Assert.NotNull(DriveFileInfo.GetFileInfo(name + "Top.dwg", 1, 0, Common.GetFileTrackingPath(DrawingType.Drawing, "2024")));
            }
        }

        /// <summary>
        /// Lower-case hex of the file's MD5, in the form the drive reports; e.g. bytes 0x0A 0xFF
        /// become "0aff".
        /// </summary>
        private static string Md5(string path)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return string.Concat(md5.ComputeHash(File.ReadAllBytes(path)).Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// Uploads straight through WebAPI into folder 101 without a tracking record, so
        /// onAfterFileSelection sees a drive file the add-in has no record of; the fresh folder
        /// keeps the given name.
        /// </summary>
        private ItemDetails Upload(string name, string text)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            path = Path.Combine(path, name);
            File.WriteAllText(path, text);
            using (var stream = File.OpenRead(path))
                return WebAPI.SaveFile(stream, new SaveInfo { SessionId = Global.TokenId, Project = Tower, FolderId = "101", OverWrite = false }, DrawingType.Drawing, out _).Data;
        }

        [Fact]
        public void OpenTakesTheBranchOfTheFileChosen()
        {
            var seen = new List<string>();
            using (HostWindow.AnswerDialogs(seen, "Yes"))
            {
                SignIn();
                // One suffix shared by the A, B, C and notes uploads of this run keeps them apart
                // from earlier uploads.
                var unique = Guid.NewGuid().ToString("N").Substring(0, 8);
                var tracking = Common.GetFileTrackingPath(DrawingType.Drawing, "2024");
                var untracked = Upload("A" + unique + ".dwg", "drawing A");
                // An untracked drawing is downloaded into the local drive folder and opened.
                ClsOpenFile.onAfterFileSelection(untracked);
                var local = Path.Combine(Common.GetDrive(DrawingType.Drawing, "2024"), untracked.FileName);
                Assert.Equal(local, Cad.DocumentManager.MdiActiveDocument.Name);
                Assert.Equal("drawing A", File.ReadAllText(local));

                // Tracked, with a local copy: overwritten after Yes; then open: refused.
                var tracked = Upload("B" + unique + ".dwg", "drawing B");
                // A tracking record makes B look as if it had been saved from this machine before.
                DriveFileInfo.CreateFileTrackingJson(new DriveFileInfo { FileName = tracked.FileName, FileId = tracked.id, ProjectId = 1, FolderId = 101 }, tracking);
                local = Path.Combine(Common.GetDrive(DrawingType.Drawing, "2024"), tracked.FileName);
                File.WriteAllText(local, "edited locally");
                // With an edited local copy present the add-in asks before overwriting; the Yes
                // answer lets the drive bytes replace the local edit.
                ClsOpenFile.onAfterFileSelection(tracked);
                Assert.Equal("File already exists", seen.Last());
                Assert.Equal("drawing B", File.ReadAllText(local));
                Assert.Equal(local, Cad.DocumentManager.MdiActiveDocument.Name);
                // Choosing the same file while its document is open is refused.
                ClsOpenFile.onAfterFileSelection(tracked);
                Assert.Equal("File already open", seen.Last());

                ClsOpenFile.onAfterFileSelection(Upload("C" + unique + ".ifc", "ifc"));
                // The not-a-Revit question is the second-to-last dialog; answered Yes, the .ifc is
                // still downloaded into the drawing folder.
                Assert.Equal("File selected is not a Revit file. Would you like to", seen[seen.Count - 2]);
                Assert.True(File.Exists(Path.Combine(Common.GetDrive(DrawingType.Drawing, "2024"), "C" + unique + ".ifc")));
                ClsOpenFile.onAfterFileSelection(Upload("notes" + unique + ".txt", "text"));
                Assert.Equal("File not supported", seen.Last());
            }
        }

        [Fact]
        public void SettingsReachTheNextPublish()
        {
            var seen = new List<string>();
            using (HostWindow.AnswerDialogs(seen))
            {
                SignIn();
                NewDrawing();
                // Until the drawing has been saved to the drive both commands refuse, each with
                // its own dialog.
                new CmdIQSketch().Execute(null);
                new CmdPublish().Execute(null);
                Assert.Equal(new[] { "File not saved", "Model not saved" }, seen);

                var name = Path.GetFileNameWithoutExtension(Cad.DocumentManager.MdiActiveDocument.Name);
                // Save As uploads the drawing so it gets a file id, which the publish request must
                // refer to.
                FromHelper("{\"status\":200,\"data\":{\"folderId\":\"101\",\"fileName\":\"" + name + "\"},\"message\":\"SaveAs\"}");
                var fileId = DriveFileInfo.GetFileInfo(name + ".dwg", 1, 101, Common.GetFileTrackingPath(DrawingType.Drawing, "2024")).FileId;

                var settings = new FrmSettings();
                settings.Show();
                var boxes = settings.Controls.OfType<CheckBox>().ToList();
                boxes[0].Checked = true;
                boxes[2].Checked = true;
                settings.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                // A new form reads the saved settings back: the first and third boxes ticked, the
                // others not.
                Assert.True(new FrmSettings().Controls.OfType<CheckBox>().Select(b => b.Checked).SequenceEqual(new[] { true, false, true, false }));

                var publish = new FrmPublish(Cad.DocumentManager.MdiActiveDocument);
                publish.Show();
                publish.Controls.OfType<TextBox>().Single().Text = "Set " + name;
                publish.Controls.OfType<Button>().Single(b => b.Text == "Add").PerformClick();
                publish.Controls.OfType<CheckBox>().Single().Checked = true;
                // The form's single check box and the saved settings all end up in the request;
                // the unticked overlay setting stays false.
                publish.Controls.OfType<Button>().Single(b => b.Text == "Publish").PerformClick();
                Assert.Equal("File publish", seen.Last());

                // The fixture logs each request into state.json; the last item's Input is the
                // publish request as JSON text, so it is parsed a second time.
                var stored = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(drive.DataFolder, "state.json")))["Items"].Last()["Input"].ToString();
                var input = Newtonsoft.Json.Linq.JObject.Parse(stored);
                Assert.Equal("Set " + name, (string)input["drawingFolderName"]);
                Assert.True((bool)input["splitDocument"]);
                Assert.True((bool)input["isCreateLocation"]);
                Assert.True((bool)input["revisionSheets"]);
                Assert.False((bool)input["isOverlayLocation"]);
                // refContentId links the publish to the drawing uploaded by Save As.
                Assert.Equal(fileId, (long)input["refContentId"]);
            }
        }
    }
}
