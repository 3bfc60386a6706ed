/*
 * Exercises WebAPI against the drive fixture's server. It covers page URLs, upload and download,
 * overwrite by content id and thumbnails. It also covers zone sessions with their folders and the
 * location hierarchy built from uploaded content. Every test signs in first. Save opens a temp
 * file and uploads it as a drawing, returning the status together with the stored item's details.
 */
using IxraTor.API;
using IxraTor.Classes;
using IxraTor.Enums;
using Ionic.Zip;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;

namespace Tests
{
    [Collection("drive")]
    public class WebApiTests
    {
        private readonly DriveServerFixture drive;
        public WebApiTests(DriveServerFixture drive) { this.drive = drive; }

        private static readonly Project Tower = DriveServerFixture.Tower;

        /// <summary>
        /// A random folder per file keeps the uploaded name exactly as given.
        /// </summary>
        private static string TempFile(string name, string text)
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        private static ResultsWithStatusCode<ItemDetails> Save(string path, SaveInfo info)
        {
            using (var stream = File.OpenRead(path))
                return WebAPI.SaveFile(stream, info, DrawingType.Drawing, out _);
        }

        [Fact]
        public void PagesAnswerForAValidTokenOnly()
        {
            var token = drive.SignIn();
            Assert.Contains("Pages/Projects", WebAPI.GetProjectPickerUrl(token));
            // Pages are HTML, so quotes in the action calls come encoded as &#39; and the name
            // R&D+1.dwg as R&amp;D+1.dwg.
            Assert.Contains("selectedProject(1,&#39;P-0001&#39;,&#39;Tower&#39;,&#39;localhost:44380&#39;)", DriveServerFixture.Get(WebAPI.GetProjectPickerUrl(token)));
            Assert.Contains("saveAsProject(&#39;101&#39;,&#39;Plan.dwg&#39;,true)", DriveServerFixture.Get(WebAPI.getSaveAsUI(token, Tower.NavigateURL, Tower.ProjectUId, "Drawings", "Plan.dwg")));
            Assert.Contains("&#39;R&amp;D+1.dwg&#39;", DriveServerFixture.Get(WebAPI.getSaveAsUI(token, Tower.NavigateURL, Tower.ProjectUId, "Drawings", "R&D+1.dwg")));
            // An unknown token gives an empty URL rather than a page.
            Assert.Equal("", WebAPI.GetProjectPickerUrl("unknown"));
            Assert.Equal("", WebAPI.OpenFileUI("unknown", Tower.ProjectUId, DrawingType.Drawing));
        }

        [Fact]
        public void SavedFileComesBackWithItsBytesAndMd5()
        {
            var token = drive.SignIn();
            var path = TempFile("Plan.dwg", "drawing bytes");
            // A new upload with OverWrite false returns the item's id, name, type and MD5.
            var saved = Save(path, new SaveInfo { SessionId = token, Project = Tower, FolderId = "101", FileExtention = ".dwg", OverWrite = false });
            Assert.Equal(StatusCode.Success, saved.Status);
            Assert.Equal("Plan.dwg", saved.Data.FileName);
            Assert.Equal("Drawing", saved.Data.Type);

            var details = WebAPI.DownloadFile(saved.Data.id, token, Tower.ProjectUId);
            Assert.Equal(saved.Data.MD5, details.MD5);
            var downloaded = Path.Combine(Path.GetDirectoryName(path), "copy.dwg");
            // The download URL serves the stored bytes unchanged.
            using (var client = new WebClient())
                client.DownloadFile(details.DownloadUrl, downloaded);
            Assert.Equal("drawing bytes", File.ReadAllText(downloaded));
            // The open-file page lists the upload by its id and name.
            Assert.Contains("selectedFiles(" + saved.Data.id + ",&#39;Plan.dwg&#39;", DriveServerFixture.Get(WebAPI.OpenFileUI(token, Tower.ProjectUId, DrawingType.Drawing)));

            // Overwriting by content id keeps the id and takes the new bytes.
            File.WriteAllText(path, "second version");
            var again = Save(path, new SaveInfo { SessionId = token, Project = Tower, FolderId = "101", ContentId = saved.Data.id });
            Assert.Equal(saved.Data.id, again.Data.id);
            Assert.NotEqual(saved.Data.MD5, again.Data.MD5);

            using (var thumbnail = File.OpenRead(path))
                Assert.True(WebAPI.UpdateThumbnail(thumbnail, saved.Data.id, token, Tower.NavigateURL, Tower.ProjectUId).Data);

            // An unknown id downloads as null, and an unknown session comes back as the
            // InValidSessionToken status rather than an exception.
            Assert.Null(WebAPI.DownloadFile(999999, token, Tower.ProjectUId));
            Assert.Equal(StatusCode.InValidSessionToken, Save(path, new SaveInfo { SessionId = "unknown", Project = Tower }).Status);
        }

        [Fact]
        public void DrawingSetsNeedTheZoneSession()
        {
            var token = drive.SignIn();
            // The zone session comes from the drive token and is what the project and folder calls
            // take.
            var zone = WebAPI.GetZoneSessionId(token, Tower.NavigateURL);
            // GetZoneProjectId maps the uid P-0001 to the project's numeric id as text, "1" for
            // this project.
            Assert.Equal(Tower.ProjectId.ToString(), WebAPI.GetZoneProjectId(zone, Tower.ProjectUId));
            Assert.Contains(WebAPI.GetFolders(Tower.NavigateURL, zone).Items, f => f.Name == "Sheets" && f.ProjectId == 1);

            // AddFolders creates Issue A in project 1, and the next GetFolders lists it.
            WebAPI.AddFolders(Tower.NavigateURL, "Issue A", null, "1", zone);
            Assert.Contains(WebAPI.GetFolders(Tower.NavigateURL, zone).Items, f => f.Name == "Issue A" && f.ProjectId == 1);
            // An unknown zone session gives null Items, while an unknown drive token makes
            // GetZoneSessionId throw WebException.
            Assert.Null(WebAPI.GetFolders(Tower.NavigateURL, "unknown").Items);
            Assert.Throws<WebException>(() => WebAPI.GetZoneSessionId("unknown", Tower.NavigateURL));
        }

        [Fact]
        public void LocationHierarchyComesFromTheUploadedContent()
        {
            var token = drive.SignIn();
            var zone = WebAPI.GetZoneSessionId(token, Tower.NavigateURL);
            // A freshly uploaded model has no hierarchy yet.
            var model = Save(TempFile("Model.rvt", "model"), new SaveInfo { SessionId = token, Project = Tower, FolderId = "102", Filelocation = "Revit" }).Data;
            Assert.False(WebAPI.IsHierarchyAvailable(Tower.NavigateURL, token, model.id.ToString(), zone));

            var json = TempFile("hierarchy.json", "{\"IsSuccess\":true,\"Children\":[{\"Id\":\"7\",\"Text\":\"Level 1\",\"Children\":[{\"Id\":\"9\",\"Text\":\"Office\"}]}]}");
            var zipPath = Path.Combine(Path.GetDirectoryName(json), "location.zip");
            // An empty folder name puts hierarchy.json at the zip's root; the zip is uploaded with
            // RefContentId pointing at the model and IsCreateLocation set.
            using (var zip = new ZipFile()) { zip.AddFile(json, ""); zip.Save(zipPath); }
            Save(zipPath, new SaveInfo { SessionId = token, Project = Tower, FolderId = "102", Filelocation = "Revit", RefContentId = model.id, IsCreateLocation = true });

            Assert.True(WebAPI.IsHierarchyAvailable(Tower.NavigateURL, token, model.id.ToString(), zone));
            // Values holds the tree: one level containing one room.
            var level = WebAPI.GetHierarchy(Tower.NavigateURL, token, model.id.ToString(), zone).Values.Children.Single();
            Assert.Equal("Office", level.Children.Single().Text);
            // An id with no content reports Success false instead of throwing.
            Assert.False(WebAPI.GetHierarchy(Tower.NavigateURL, token, "424242", zone).Success);
        }
    }
}
