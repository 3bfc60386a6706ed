/*
 * Tests the shared library pieces that need no server: the JSON tracking file, per-file settings,
 * file name and local folder helpers, config lookup and the hierarchy comparison. Each test that
 * writes files uses its own random temp folder, so tests do not see each other's tracking or
 * settings files.
 */
using IxraTor;
using IxraTor.API;
using IxraTor.Classes;
using IxraTor.Enums;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class CoreTests
    {
        private static string TempFolder()
        {
            // GetRandomFileName gives a new name on each call, so each folder starts empty.
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        [Fact]
        public void TrackingFileReplacesByFileIdAndFindsByNameAndReference()
        {
            var path = Path.Combine(TempFolder(), "Track.json");
            // A tracking file that doesn't exist yet reads as no record rather than an error.
            Assert.Null(DriveFileInfo.GetFileInfo("Plan", 1, 0, path));
            Assert.True(DriveFileInfo.CreateFileTrackingJson(new DriveFileInfo { FileName = "Plan A.dwg", FileId = 10, ProjectId = 1, FolderId = 5 }, path));
            // Same FileId 10 as Plan A, so this replaces that entry instead of adding one, which
            // is why the count below is 2.
            Assert.True(DriveFileInfo.CreateFileTrackingJson(new DriveFileInfo { FileName = "Plan B.dwg", FileId = 10, ProjectId = 1, FolderId = 6 }, path));
            // The pdf refers to file 10; GetReferenceContentId follows that link in both
            // directions.
            Assert.True(DriveFileInfo.CreateFileTrackingJson(new DriveFileInfo { FileName = "Sheets.pdf", FileId = 20, ReferenceFileId = 10, ProjectId = 1, FolderId = 6 }, path));

            Assert.Equal(2, DriveFileInfo.ReadFileTrackingJson(path).Count);
            // Name matching ignores case and the extension. Folder 0 matches any folder, while any
            // other folder must equal the record's, and the project must match. "Plan" is not
            // taken as a prefix of Plan B.
            Assert.Equal("Plan B.dwg", DriveFileInfo.GetFileInfo("plan b.dwg", 1, 0, path).FileName);
            Assert.Equal(10, DriveFileInfo.GetFileInfo("Plan B", 1, 6, path).FileId);
            Assert.Null(DriveFileInfo.GetFileInfo("Plan B", 1, 5, path));
            Assert.Null(DriveFileInfo.GetFileInfo("Plan B", 2, 0, path));
            Assert.Null(DriveFileInfo.GetFileInfo("Plan", 1, 0, path));

            // A file left half written is kept, not written over.
            var broken = Path.Combine(TempFolder(), "Track.json");
            File.WriteAllText(broken, "[{\"FileName\":\"Plan A.dwg\",");
            // On a file it can't parse, it returns false and leaves the bytes as they were.
            Assert.False(DriveFileInfo.CreateFileTrackingJson(new DriveFileInfo { FileName = "Plan C.dwg", FileId = 30, ProjectId = 1 }, broken));
            Assert.Equal("[{\"FileName\":\"Plan A.dwg\",", File.ReadAllText(broken));

            // With file 20 referring to 10, asking for either gives the other; an id with no link
            // gives 0.
            Assert.Equal(20, DriveFileInfo.GetReferenceContentId(1, 10, path));
            Assert.Equal(10, DriveFileInfo.GetReferenceContentId(1, 20, path));
            Assert.Equal(0, DriveFileInfo.GetReferenceContentId(1, 99, path));
        }

        [Fact]
        public void SettingsAreSavedAndReadPerFileId()
        {
            var folder = TempFolder();
            // No settings file yet yields null.
            Assert.Null(Settings.GetSettings(42, folder));
            Settings.SaveSettings(new Settings { ZalteLinFileId = 42, IsOverlayChecked = true, FolderId = "7" }, folder);
            // A second save for the same ZalteLinFileId replaces the whole entry, so the overlay
            // flag reads false afterwards rather than being merged.
            Settings.SaveSettings(new Settings { ZalteLinFileId = 42, IsRevisionChecked = true, FolderId = "8" }, folder);

            var read = Settings.GetSettings(42, folder);
            Assert.True(read.IsRevisionChecked);
            Assert.False(read.IsOverlayChecked);
            Assert.Equal("8", read.FolderId);
            Assert.Null(Settings.GetSettings(43, folder));
        }

        [Fact]
        public void FileNamesAndLocalFolders()
        {
            // Spaces and slashes become underscores, e.g. "my file/.rvt" gives "my_file_.rvt".
            Assert.Equal("my_file_.rvt", Common.GetValidFileName("my file/.rvt"));

            // GetDrive leaves the folder in place on disk and ends in ZalteLin/Drawing/<year>; the
            // tracking file sits directly inside it.
            var drive = Common.GetDrive(DrawingType.Drawing, "2024");
            Assert.True(Directory.Exists(drive));
            Assert.EndsWith(Path.Combine("ZalteLin", "Drawing", "2024"), drive);
            Assert.Equal(Path.Combine(drive, "Track.json"), Common.GetFileTrackingPath(DrawingType.Drawing, "2024"));
        }

        [Fact]
        public void ConfigValuesFallBackAndAreTrimmed()
        {
            // A missing key gives the default with its spaces trimmed; a key present in config
            // wins over the default, e.g. ShowMsg is False here.
            Assert.Equal("fallback", WebAPI.GetConfigOrDefaultValue("NoSuchKey", "  fallback "));
            Assert.Equal("False", WebAPI.GetConfigOrDefaultValue("ShowMsg", "True"));
            Assert.Equal("Drawing", WebAPI.GetConfigOrDefaultValue("Type", "Drawing"));
        }

        /// <summary>
        /// Level builds a node with children and Room a leaf; together they make the two trees
        /// compared below.
        /// </summary>
        private static Hierarchy Level(string id, string text, params Hierarchy[] children) =>
            new Hierarchy { Id = id, Text = text, Children = children.ToList() };

        private static Hierarchy Room(string id, string text) => new Hierarchy { Id = id, Text = text };

        [Fact]
        public void HierarchyDifferenceMarksRemovedUpdatedAndNewNodes()
        {
            var first = new List<Hierarchy>
            {
                Level("L1", "Level 1", Room("R1", "Office"), Room("R2", "Hall")),
                Level("L2", "Level 2"),
                Level("L3", "Level 3"),
            };
            var second = new List<Hierarchy>
            {
                Level("L1", "level 1 ", Room("R1", "Kitchen"), Room("R3", "Store")),
                Level("L2", "Roof"),
                Level("L4", "Level 4", Room("R4", "Lobby")),
            };

            // Nodes are matched by Id. "level 1 " against "Level 1" counts as unchanged, while a
            // new text such as Roof or Kitchen marks the node Updated and carries the new text.
            // Nodes only in the first list are Removed, nodes only in the second are New, and new
            // ones come after the first list's nodes.
            var diff = new Hierarchy().GetHierarchyDifference(first, second);

            var l1 = diff.Single(x => x.Id == "L1");
            Assert.Equal("None", l1.Status);
            Assert.Equal("Updated", l1.Children.Single(x => x.Id == "R1").Status);
            Assert.Equal("Kitchen", l1.Children.Single(x => x.Id == "R1").Text);
            Assert.Equal("Removed", l1.Children.Single(x => x.Id == "R2").Status);
            Assert.Equal("New", l1.Children.Single(x => x.Id == "R3").Status);
            // ChildrenStatus lists the children's statuses, here in the order Removed, Updated,
            // New.
            Assert.Equal(new[] { "Removed", "Updated", "New" }, l1.ChildrenStatus);

            Assert.Equal("Updated", diff.Single(x => x.Id == "L2").Status);
            Assert.Equal("Removed", diff.Single(x => x.Id == "L3").Status);
            var l4 = diff.Single(x => x.Id == "L4");
            Assert.Equal("New", l4.Status);
            Assert.Equal("New", l4.Children.Single().Status);
            Assert.Equal(new[] { "L1", "L2", "L3", "L4" }, diff.Select(x => x.Id));
        }
    }
}
