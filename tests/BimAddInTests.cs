using Autodesk.Revit.UI;
using IxraTor;
using IxraTor.Classes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZalteLinRevit;
using IxraTor.API;
using ZalteLinRevit.UI;

namespace Tests
{
    public class BimAddInTests
    {
        /// <summary>
        /// The type is looked up by name in the add-in's assembly; GetType gives null for a wrong
        /// name, and Call then fails on that null.
        /// </summary>
        private static readonly Type RevitUtils = typeof(Plugin).Assembly.GetType("ZalteLinRevit.Utilities.RevitUtils");

        /// <summary>
        /// Invokes a static method of any visibility by name; GetMethod needs the name to be unique
        /// among those methods, and an exception thrown inside the method arrives wrapped in a
        /// TargetInvocationException.
        /// </summary>
        private static object Call(string method, params object[] args) =>
            RevitUtils.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, args);

        /// <summary>A copy of the small model that ships with the tests, edited by the given step, opened in the host.</summary>
        private static Autodesk.Revit.DB.Document Model(Action<JObject> edit = null)
        {
            // The model is read as JSON so that edit can change elements before the file is
            // written; the stub host reads this same JSON form.
            var model = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tower.rvt")));
            edit?.Invoke(model);
            // A new GUID name per call keeps models apart, and a fresh UIApplication keeps
            // OpenAndActivateDocument from handing back a document opened earlier.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".rvt");
            File.WriteAllText(path, model.ToString());
            return new UIApplication().OpenAndActivateDocument(path).Document;
        }

        /// <summary>
        /// First throws when no element has the id, so an edit that names a missing element fails
        /// the test at once.
        /// </summary>
        private static JToken Element(JObject model, int id) => model["Elements"].First(e => (int)e["Id"] == id);

        [Fact]
        public void HostShowsTheRibbonThatOnStartupBuilt()
        {
            // The Host constructor loads the add-in and runs OnStartup, so the ribbon exists
            // before the form is shown.
            using (var host = new Autodesk.Revit.Host(typeof(Plugin).Assembly.Location, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tower.rvt")))
            {
                // The ribbon is the host's only direct FlowLayoutPanel, and its first GroupBox and
                // inner FlowLayoutPanel hold the first panel's buttons, so only that panel is
                // checked; the texts are sorted so that button order does not matter.
                var buttons = host.Controls.OfType<FlowLayoutPanel>().Single().Controls[0].Controls[0].Controls.OfType<Button>().Select(b => b.Text);
                Assert.Equal(new[] { "Location Hierarchy", "Log-in", "Open", "Save", "Save As", "Select Project" }, buttons.OrderBy(b => b));
                // Close on a shown form raises FormClosed, which runs OnShutdown; the assert
                // expects that call to have cleared Plugin's static _application.
                host.Show();
                host.Close();
                Assert.Null(typeof(Plugin).GetProperty("_application", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
            }
        }

        [Fact]
        public void LevelsRoomsAndHierarchyComeFromTheModel()
        {
            var document = Model();
            // Room names join name and number, as the stub's Room.Name does, so room 101 named
            // Board reads "Board 101" in the later test.
            var levels = (List<LevelInfo>)Call("GetLevelsAndRoom", document);
            var ground = levels.Single(l => l.LevelName == "Level 0");
            Assert.Equal(new[] { "Office 101", "Hall 102" }, ground.Rooms.Select(r => r.RoomName));
            Assert.Equal(4, ground.Rooms[0].Vertices.Count);
            Assert.Equal("Zone A", ground.Areas.Single().AreaName);
            Assert.Equal("Kitchen 201", levels.Single(l => l.LevelName == "Level 1").Rooms.Single().RoomName);

            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".json");
            // GenerateHierarchy writes its result to the given path instead of returning it, so
            // the test reads the file back.
            Call("GenerateHierarchy", document, path);
            var response = JsonConvert.DeserializeObject<HierarchyResponse>(File.ReadAllText(path));
            var level = response.Children.First();
            Assert.Equal("L0-GUID", level.IfcGuid);
            var office = level.Children.Single(c => c.Text == "Office 101");
            Assert.Equal("Room", office.Category);
            // Elements inside a room's extrusion go under the room, the others stay under the level.
            Assert.Equal(new[] { "Basic Wall", "Desk" }, office.Children.Select(c => c.Text).OrderBy(t => t));
            Assert.DoesNotContain(level.Children, c => c.Text == "Desk");
            Assert.Equal(6 * 12, response.BIMFootPrint.Length);
            Assert.Equal(20 * 12, response.BIMFootPrint.Width);
        }

        /// <summary>
        /// Builds the form without showing it and maps each node's slash-joined path of texts, such
        /// as "Level 0/Rooms/Office 101", to its ForeColor; nodes that share a path keep the colour
        /// of the last one walked.
        /// </summary>
        private static Dictionary<string, Color> Tree(List<LevelInfo> levels, Hierarchy stored)
        {
            var form = new FrmLocationHierarchy(levels, stored);
            var colours = new Dictionary<string, Color>();
            void Walk(TreeNodeCollection nodes, string path)
            {
                foreach (TreeNode node in nodes)
                {
                    colours[path + node.Text] = node.ForeColor;
                    Walk(node.Nodes, path + node.Text + "/");
                }
            }
            // The TreeView may sit on the form itself or one container down, so both places are
            // searched and the first one found is walked.
            Walk(form.Controls.OfType<TreeView>().Concat(form.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<TreeView>())).First().Nodes, "");
            return colours;
        }

        [Fact]
        public void HierarchyViewMarksAddedEditedAndRemoved()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".json");
            Call("GenerateHierarchy", Model(), path);
            var stored = new Hierarchy { Children = JsonConvert.DeserializeObject<HierarchyResponse>(File.ReadAllText(path)).Children };

            // A stored entry that is no level, a level id in spaces, and a sub-area gone from the model.
            stored.Children.Add(new Hierarchy { Id = "99", Text = "Site", Category = "Site", IfcGuid = "S-GUID" });
            // Level 0 still comes out black below, so spaces around a stored level GUID do not
            // count as an edit.
            stored.Children[0].IfcGuid = " L0-GUID ";
            stored.Children[0].Children.Single(c => c.Text == "Zone A").Children.Add(new Hierarchy { Id = "30", Text = "Zone A1", Category = "Area", IfcGuid = "A30-GUID" });

            // With the model unchanged, the non-level Site entry is not drawn, and the stored-only
            // Zone A1 still appears as Zone A's only child.
            var unchanged = Tree((List<LevelInfo>)Call("GetLevelsAndRoom", Model()), stored);
            Assert.Equal(Color.Black, unchanged["Level 0/Rooms/Office 101"]);
            Assert.Equal(Color.Black, unchanged["Level 0"]);
            Assert.DoesNotContain("Site", unchanged.Keys);
            Assert.Equal(new[] { "Level 0/Areas/Zone A/Zone A1" }, unchanged.Keys.Where(k => k.StartsWith("Level 0/Areas/Zone A/")));

            // As the asserts read them: room 101 is renamed Board, Hall 102 (id 11) and Level 1
            // (id 2) are removed, Store 103 is added on level id 1, which the tree shows as Level
            // 0, and a new Roof level gets area 21.
            var edited = Model(m =>
            {
                Element(m, 10)["Name"] = "Board";
                ((JArray)m["Elements"]).Remove(Element(m, 11));
                ((JArray)m["Elements"]).Add(JObject.Parse("{ \"Id\": 13, \"Class\": \"Room\", \"Category\": \"Rooms\", \"Name\": \"Store\", \"Number\": \"103\", \"LevelId\": 1, \"IfcGuid\": \"R13-GUID\", \"Outline\": [[30,0],[35,0],[35,5],[30,5]] }"));
                ((JArray)m["Elements"]).Remove(Element(m, 2));
                ((JArray)m["Elements"]).Add(JObject.Parse("{ \"Id\": 3, \"Class\": \"Level\", \"Category\": \"Levels\", \"Name\": \"Roof\", \"Elevation\": 24, \"IfcGuid\": \"L3-GUID\" }"));
                ((JArray)m["Elements"]).Add(JObject.Parse("{ \"Id\": 21, \"Class\": \"Area\", \"Category\": \"Areas\", \"Name\": \"Roof Zone\", \"LevelId\": 3, \"IfcGuid\": \"A21-GUID\", \"Outline\": [[0,0],[10,0],[10,10],[0,10]] }"));
            });
            var tree = Tree((List<LevelInfo>)Call("GetLevelsAndRoom", edited), stored);
            Assert.Equal(Color.Black, tree["Level 0"]);
            Assert.NotEqual(tree["Level 0/Rooms/Board 101"], tree["Level 0/Rooms/Store 103"]);
            // An added level's areas are added too.
            Assert.Equal(tree["Level 0/Rooms/Store 103"], tree["Roof/Areas/Roof Zone"]);
            // The removed Level 1 and its Kitchen 201 are still drawn, in the same colour as the
            // removed Hall 102.
            var removed = tree["Level 0/Rooms/Hall 102"];
            Assert.Equal(removed, tree["Level 1"]);
            Assert.Equal(removed, tree["Level 1/Rooms/Kitchen 201"]);
            // Edited, added, removed and unchanged each have their own colour.
            Assert.Equal(4, new[] { tree["Level 0/Rooms/Board 101"], tree["Level 0/Rooms/Store 103"], removed, Color.Black }.Distinct().Count());

            // With no stored hierarchy every node counts as added, so Office 101 takes the same
            // colour as the added Store 103.
            var fresh = Tree((List<LevelInfo>)Call("GetLevelsAndRoom", Model()), null);
            Assert.Equal(tree["Level 0/Rooms/Store 103"], fresh["Level 0/Rooms/Office 101"]);
        }
    }

    /// <summary>
    /// xUnit runs the tests of one named collection one at a time, so no parallel test touches the
    /// drive server or the static Global state at the same moment.
    /// </summary>
    [Collection("drive")]
    public class BimDriveTests
    {
        private readonly DriveServerFixture drive;
        public BimDriveTests(DriveServerFixture drive) { this.drive = drive; }

        private static readonly string Folder = Common.GetDrive(IxraTor.Enums.DrawingType.Revit, "2024");

        /// <summary>
        /// Single needs exactly one button with the text; PerformClick does nothing unless the
        /// button can be selected, which is why each test shows the host before clicking, and the
        /// command then runs synchronously through Host.Run.
        /// </summary>
        private static void Click(Form host, string text) =>
            host.Controls.OfType<FlowLayoutPanel>().Single().Controls[0].Controls[0].Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();

        /// <summary>Hands the add-in's hidden window a helper result, and ends the helper the command started.</summary>
        private static void FromHelper(string message, object data)
        {
            // Any failure to end the helper, such as there being no process with that id, is
            // ignored so that the reply still goes out.
            try { System.Diagnostics.Process.GetProcessById(MessageHandler.browser_pid).Kill(); } catch (Exception) { }
            // The message is inserted without escaping, so it must hold no quote or backslash.
            HostWindow.Send(Global.messagehandler.Handle, "{\"status\":200,\"data\":" + JsonConvert.SerializeObject(data) + ",\"message\":\"" + message + "\"}", 8192);
            // Delivers the spooled WM_COPYDATA at once, so the add-in has handled the reply before
            // FromHelper returns.
            Win32.CopyDataSpool.Deliver();
        }

        /// <summary>
        /// Rereads the server's state file on each call; Single throws when no item or several
        /// items match.
        /// </summary>
        private JObject Stored(Func<JToken, bool> match) => (JObject)JObject.Parse(File.ReadAllText(Path.Combine(drive.DataFolder, "state.json")))["Items"].Single(match);

        [Fact]
        public void SaveSaveAsOpenAndSheetsGoThroughTheDrive()
        {
            var seen = new List<string>();
            // A random name keeps this run's files and drive items apart from those of earlier
            // runs.
            var name = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var model = Path.Combine(Path.GetTempPath(), name + ".rvt");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tower.rvt"), model);
            using (HostWindow.AnswerDialogs(seen))
            using (var host = new Autodesk.Revit.Host(typeof(Plugin).Assembly.Location, model))
            {
                host.Show();
                // The add-in reads sign-in, project and folder from Global, so they are set before
                // any button is clicked.
                Global.TokenId = drive.SignIn();
                Global.SelectedProject = DriveServerFixture.Tower;
                Global.SelectedFolderId = 0;
                var zone = WebAPI.GetZoneSessionId(Global.TokenId, "localhost:44380");

                Click(host, "Save");
                Assert.Equal("File upload", seen.Last());
                // The third argument is the folder the file was saved to: 0 here, and 102 after
                // Save As.
                var record = DriveFileInfo.GetFileInfo(name + ".rvt", 1, 0, Global.FileTrackingPath);
                Assert.True(File.Exists(Path.Combine(Folder, name + ".rvt")));
                Assert.Equal("Model", (string)Stored(i => (long)i["Id"] == record.FileId)["ItemType"]);
                Assert.True(WebAPI.IsHierarchyAvailable("localhost:44380", Global.TokenId, record.FileId.ToString(), zone));
                Assert.Equal("Level 0", WebAPI.GetHierarchy("localhost:44380", Global.TokenId, record.FileId.ToString(), zone).Values.Children.First().Text);

                // The sketch editor's choice: the sheets and plans as PDFs in the chosen set.
                FromHelper("Select2DOptions", new { SplitDocument = true, DrawingFolderId = "150", DrawingFolderName = "Sheets" });
                Assert.Equal("File publish", seen.Last());
                // Saves after the publish keep updating the model's item, never the sheets'.
                Click(host, "Save");
                Click(host, "Save");
                // The tracking record still gives the first FileId after two more saves.
                Assert.Equal(record.FileId, DriveFileInfo.GetFileInfo(name + ".rvt", 1, 0, Global.FileTrackingPath).FileId);
                var sheets = Stored(i => (string)i["FileName"] == name + "_2D.zip");
                var input = JObject.Parse((string)sheets["Input"]);
                Assert.True((bool)input["splitDocument"]);
                Assert.Equal("150", (string)input["drawingFolderId"]);
                // refContentId ties the published sheets back to the model's item.
                Assert.Equal(record.FileId, (long)input["refContentId"]);
                // With SplitDocument set there is one PDF per view: three entries, stored under
                // the item's Id.
                using (var zip = Ionic.Zip.ZipFile.Read(Path.Combine(drive.DataFolder, "files", (string)sheets["Id"])))
                    Assert.Equal(new[] { "A101-Plans.pdf", "Level_0_Plan.pdf", "Level_1_Plan.pdf" }, zip.Entries.Select(e => Path.GetFileName(e.FileName)).OrderBy(n => n));

                // Open: the open model is refused; another model from the drive is downloaded and opened.
                FromHelper("OpenFile", new { id = record.FileId, fileName = name + ".rvt", fileType = ".rvt" });
                Assert.Equal("File already open", seen.Last());
                // The SaveAs reply then names folder 102 and a new file name, and the copy gets
                // its own FileId.
                Click(host, "Save As");
                FromHelper("SaveAs", new { folderId = "102", fileName = name + "B" });
                Assert.True(File.Exists(Path.Combine(Folder, name + "B.rvt")));
                var copy = DriveFileInfo.GetFileInfo(name + "B.rvt", 1, 102, Global.FileTrackingPath);
                Assert.NotEqual(record.FileId, copy.FileId);
                // Saved as another name, the first model is no longer open: it comes down from the drive.
                File.Delete(Path.Combine(Folder, name + ".rvt"));
                var dialogs = seen.Count;
                FromHelper("OpenFile", new { id = record.FileId, fileName = name + ".rvt", fileType = ".rvt" });
                // No new dialog is recorded, so the download and open ran without a prompt or an
                // error.
                Assert.Equal(dialogs, seen.Count);
                Assert.True(File.Exists(Path.Combine(Folder, name + ".rvt")));
                FromHelper("OpenFile", new { id = copy.FileId, fileName = name + "B.rvt", fileType = ".ifc" });
                Assert.Equal("File not supported", seen.Last());

                // A new, empty model gives no location data, and the save says so.
                ((UIApplication)typeof(Autodesk.Revit.Host).GetField("application", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host)).OpenAndActivateDocument(null);
                Click(host, "Save As");
                FromHelper("SaveAs", new { folderId = "102", fileName = name + "E" });
                Assert.Equal("Failed to Upload", seen.Last());
                // Closing runs OnShutdown before the using blocks dispose the host and stop the
                // dialog answering.
                host.Close();
            }
        }
    }
}
