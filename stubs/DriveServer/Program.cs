// Stand-in for the drive service that IxraTor.API.WebAPI, the add-ins' downloads and the helper
// browser's pages talk to. A small working replacement written from what those callers send and
// read: sessions and tokens, projects, folders, stored uploads with MD5, thumbnails, zone/sax
// session ids, drawing sets and location hierarchies. Not the service's own code.
// Usage: dotnet DriveServer.dll <data folder> [port]   (HTTPS on localhost, certificate localhost.pfx beside this dll)
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

var dataFolder = Path.GetFullPath(args.Length > 0 ? args[0] : "drive-data");
var port = args.Length > 1 ? int.Parse(args[1]) : 44380;
var store = new Store(dataFolder);

var builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(k => k.ListenLocalhost(port, o => o.UseHttps(Path.Combine(AppContext.BaseDirectory, "localhost.pfx"))));
var app = builder.Build();

string Base(HttpRequest r) => $"https://{r.Host}/";
IResult Status(int status, object? data = null, string message = "") => Results.Json(new { status, data, message });
IResult Page(string title, IEnumerable<(string Label, string Href)> links) =>
    Results.Content($"<html><head><title>{WebUtility.HtmlEncode(title)}</title></head><body><h1>{WebUtility.HtmlEncode(title)}</h1>"
        + string.Concat(links.Select(l => $"<p><a href=\"{WebUtility.HtmlEncode(l.Href)}\">{WebUtility.HtmlEncode(l.Label)}</a></p>"))
        + "</body></html>", "text/html");
string Js(string s) => "'" + s.Replace("\\", "\\\\").Replace("'", "\\'") + "'";
string Call(string method, params object?[] args) => $"javascript:boundAsync.{method}(" + string.Join(",", args.Select(a => a switch
{
    null => "null",
    bool b => b ? "true" : "false",
    long or int => a.ToString(),
    _ => Js(a.ToString()!)
})) + ")";
string Q(HttpRequest r, string key) => r.Query[key].ToString();

app.MapGet("/", () => "drive service");

// Sign-in: each visit of the login page issues a new session token for its sign-in link.
app.MapGet("/Editor/Session/Commonlogin", () =>
{
    var token = store.NewSession();
    return Page("Sign in", new[] { ("Sign in", Call("loginSuccess", token)) });
});

app.MapGet("/Editor/Filesmode/Projects", (HttpRequest r) => store.IsSession(Q(r, "sessiontoken"))
    ? Status(200, Base(r) + "Pages/Projects?sessiontoken=" + Uri.EscapeDataString(Q(r, "sessiontoken")))
    : Status(1001, null, "Invalid session token"));
app.MapGet("/Pages/Projects", (HttpRequest r) => !store.IsSession(Q(r, "sessiontoken")) ? Results.Unauthorized()
    : Page("Select project", store.State.Projects.Select(p => (p.ProjectName, Call("selectedProject", p.ProjectId, p.ProjectUId, p.ProjectName, r.Host.ToString())))));

app.MapGet("/Editor/Filesmode/Open", (HttpRequest r) => store.IsSession(Q(r, "sessionToken"))
    ? Status(200, Base(r) + "Pages/Open" + r.QueryString)
    : Status(1001, null, "Invalid session token"));
app.MapGet("/Pages/Open", (HttpRequest r) => !store.IsSession(Q(r, "sessionToken")) ? Results.Unauthorized()
    : Page("Open file", store.State.Items.Where(i => i.ProjectUId == Q(r, "projectUId") && i.ItemType == Q(r, "folderType"))
        .Select(i => (i.FileName, Call("selectedFiles", i.Id, i.FileName, i.MD5, i.ItemType, i.FileType, long.TryParse(i.FolderId, out var f) ? f : 0L, i.RefContentId ?? 0L)))
        .Append(("Cancel", Call("closeWindow")))));

app.MapGet("/Editor/Filesmode/SaveAs", (HttpRequest r) => store.IsSession(Q(r, "sessionToken"))
    ? Status(200, Base(r) + "Pages/SaveAs" + r.QueryString)
    : Status(1001, null, "Invalid session token"));
app.MapGet("/Pages/SaveAs", (HttpRequest r) => !store.IsSession(Q(r, "sessionToken")) ? Results.Unauthorized()
    : Page("Save " + Q(r, "filename") + " to", store.ProjectFolders(Q(r, "projectUId"))
        .Select(f => (f.name, Call("saveAsProject", f.id.ToString(), Q(r, "filename"), true)))
        .Append(("Cancel", Call("closeWindow")))));

app.MapGet("/Editor/Filesmode/CheckContent", (HttpRequest r) =>
{
    var item = store.State.Items.FirstOrDefault(i => i.Id.ToString() == Q(r, "itemId") && i.ProjectUId == Q(r, "projectUId"));
    if (!store.IsSession(Q(r, "sessionToken"))) return Status(1001, null, "Invalid session token");
    if (item == null) return Status(1005, null, "Unknown item");
    return Status(200, new { id = item.Id, downloadUrl = Base(r) + "Download/" + item.Id + "?sessionToken=" + Uri.EscapeDataString(Q(r, "sessionToken")), md5 = item.MD5 });
});
app.MapGet("/Download/{id:long}", (long id, HttpRequest r) =>
{
    var item = store.State.Items.FirstOrDefault(i => i.Id == id);
    if (!store.IsSession(Q(r, "sessionToken")) || item == null) return Results.NotFound();
    return Results.File(store.FilePath(item.Id), "application/octet-stream", item.FileName);
});

app.MapPost("/Editor/Filesmode/Save", async (HttpRequest r) =>
{
    var form = await r.ReadFormAsync();
    var input = JsonNode.Parse(form["inputData"].ToString())!.AsObject();
    var file = form.Files.FirstOrDefault();
    string Text(string key) => input[key]?.ToString() ?? "";
    if (!store.IsSession(Text("gloablId"))) return Status(1001, null, "Invalid session token");
    if (file == null) return Status(1002, null, "No file");
    var project = store.State.Projects.FirstOrDefault(p => p.ProjectUId == Text("projectUId"));
    if (project == null) return Status(1002, null, "Unknown project");
    long contentId = long.TryParse(Text("contentID"), out var c) ? c : 0;
    var overwrite = input["overwrite"]?.GetValue<bool>() == true;
    var item = overwrite ? store.State.Items.FirstOrDefault(i => i.Id == contentId) : null;
    if (item == null)
    {
        var fileName = Path.GetFileName(file.FileName.Replace('\\', '/'));
        item = new Item { Id = ++store.State.LastId, FileName = fileName, FileType = Path.GetExtension(fileName), ProjectUId = project.ProjectUId, ItemType = Text("itemType"), FolderId = Text("folderId") };
        store.State.Items.Add(item);
    }
    item.RefContentId = long.TryParse(Text("refContentId"), out var rc) ? rc : null;
    item.Input = input.ToJsonString();
    using (var target = File.Create(store.FilePath(item.Id)))
        await file.CopyToAsync(target);
    item.MD5 = Convert.ToHexString(MD5.HashData(File.ReadAllBytes(store.FilePath(item.Id)))).ToLowerInvariant();
    if (input["isCreateLocation"]?.GetValue<bool>() == true && item.RefContentId.HasValue)
    {
        var hierarchy = store.ReadHierarchy(store.FilePath(item.Id));
        if (hierarchy != null) store.State.Hierarchies[item.RefContentId.Value] = hierarchy;
    }
    store.Save();
    return Status(200, new { id = item.Id, fileName = item.FileName, fileType = item.FileType, folderId = long.TryParse(item.FolderId, out var fid) ? fid : (long?)null, type = item.ItemType, md5 = item.MD5, refContentId = item.RefContentId });
});

app.MapPost("/Editor/Filesmode/SaveThumbnail", async (HttpRequest r) =>
{
    var form = await r.ReadFormAsync();
    var input = JsonNode.Parse(form["inputData"].ToString())!;
    var item = store.State.Items.FirstOrDefault(i => i.Id.ToString() == input["contentID"]?.ToString());
    if (!store.IsSession(input["gloablId"]?.ToString() ?? "") || item == null || form.Files.Count == 0) return Status(1002, false, "Unable to save thumbnail");
    using (var target = File.Create(store.FilePath(item.Id) + ".thumbnail"))
        await form.Files[0].CopyToAsync(target);
    item.HasThumbnail = true;
    store.Save();
    return Status(200, true);
});

// Zone, project and sax ids, answered as raw text.
app.MapGet("/Editor/Filesmode/GetZoneSessionId", (HttpRequest r) => store.IsSession(Q(r, "globalId")) ? Results.Text(store.ZoneSession(Q(r, "globalId"))) : Results.Unauthorized());
app.MapGet("/Editor/Filesmode/GetSaxSessionId", (HttpRequest r) => store.IsSession(Q(r, "globalId")) ? Results.Text(Store.Derive("sax", Q(r, "globalId"))) : Results.Unauthorized());
app.MapGet("/Editor/Filesmode/GetZoneProjectId", (HttpRequest r) =>
{
    var project = store.State.Projects.FirstOrDefault(p => p.ProjectUId == Q(r, "projectUId"));
    return store.IsZoneSession(Q(r, "sessionId")) && project != null ? Results.Text(project.ProjectId.ToString()) : Results.Unauthorized();
});

// The project side (https:// + NavigateURL): drawing sets and location hierarchies.
app.MapGet("/Enterprisedesktop/FileIt/Files.iapi/GetDrawingSets", (HttpRequest r) => !store.IsZoneSession(Q(r, "sessionId")) ? Results.Unauthorized()
    : Results.Json(new { StatusCode = 200, Items = store.State.DrawingSets, StatusMessage = "", TotalCount = store.State.DrawingSets.Count }));
app.MapPost("/Enterprisedesktop/FileIt/Files.iapi/AddFolder", async (HttpRequest r) =>
{
    if (!store.IsZoneSession(Q(r, "sessionId"))) return Results.Unauthorized();
    var input = JsonNode.Parse(await new StreamReader(r.Body).ReadToEndAsync())!;
    var set = new Folder
    {
        id = ++store.State.LastId,
        name = input["name"]!.ToString(),
        projectId = long.Parse(input["projectId"]!.ToString()),
        parentId = long.TryParse(input["parentId"]?.ToString(), out var parent) ? parent : null,
        folderType = input["folderType"]?.ToString()
    };
    store.State.DrawingSets.Add(set);
    store.Save();
    return Results.Json(new { StatusCode = 200, Items = new[] { set }, StatusMessage = "", TotalCount = 1 });
});
app.MapGet("/EnterpriseDesktop/ProjectLocations/ProjectLocations/IsLocationHierarchyActiveForItem", (HttpRequest r) => !store.IsZoneSession(Q(r, "sessionId")) ? Results.Unauthorized()
    : Results.Text(store.State.Hierarchies.ContainsKey(long.TryParse(Q(r, "itemId"), out var id) ? id : 0) ? "true" : "false"));
app.MapGet("/EnterpriseDesktop/ProjectLocations/ProjectLocations/GetBIMLevelsByObjectId", (HttpRequest r) =>
{
    if (!store.IsZoneSession(Q(r, "sessionId"))) return Results.Unauthorized();
    var found = store.State.Hierarchies.TryGetValue(long.TryParse(Q(r, "itemId"), out var id) ? id : 0, out var hierarchy);
    return Results.Json(new { message = found ? "success" : "No location hierarchy", values = found ? hierarchy : null, success = found });
});

// The sketch editor: its drawing sets come from the project in the session cookies the helper sets
// (Mono's client sends the "#editor/..." part of the address too).
app.MapGet("/EnterpriseDesktop/DesktopClientUI/AppZoneV2/appholder/{**editor}", (HttpRequest r) =>
{
    var zone = r.Cookies["NorvoVexCollaboration"]?.Replace("token=", "");
    if (zone == null || !store.IsZoneSession(zone) || !long.TryParse(r.Cookies["projectId"], out var projectId)) return Results.Unauthorized();
    return Page("Sketch editor", store.State.DrawingSets.Where(s => s.projectId == projectId)
        .SelectMany(s => new[] { (s.name + " (split)", Call("selected2DOptions", true, s.name, s.id.ToString())), (s.name, Call("selected2DOptions", false, s.name, s.id.ToString())) })
        .Append(("Cancel", Call("closeWindow"))));
});

app.Run();

class Project { public long ProjectId { get; set; } public string ProjectUId { get; set; } = ""; public string ProjectName { get; set; } = ""; }
class Folder { public long id { get; set; } public string name { get; set; } = ""; public long projectId { get; set; } public long? parentId { get; set; } public string? folderType { get; set; } }
class Item
{
    public long Id { get; set; }
    public string FileName { get; set; } = "";
    public string FileType { get; set; } = "";
    public string ItemType { get; set; } = "";
    public string ProjectUId { get; set; } = "";
    public string FolderId { get; set; } = "";
    public string MD5 { get; set; } = "";
    public long? RefContentId { get; set; }
    public bool HasThumbnail { get; set; }
    public string Input { get; set; } = "";
}
class State
{
    public long LastId { get; set; } = 1000;
    public List<string> Sessions { get; set; } = new();
    public List<Project> Projects { get; set; } = new();
    public List<Folder> Folders { get; set; } = new();
    public List<Folder> DrawingSets { get; set; } = new();
    public List<Item> Items { get; set; } = new();
    public Dictionary<long, JsonNode> Hierarchies { get; set; } = new();
}

class Store
{
    private readonly string folder;
    public State State { get; }

    public Store(string folder)
    {
        this.folder = folder;
        Directory.CreateDirectory(Path.Combine(folder, "files"));
        var statePath = Path.Combine(folder, "state.json");
        State = File.Exists(statePath) ? JsonSerializer.Deserialize<State>(File.ReadAllText(statePath))! : Seed();
        Save();
    }

    // A new data folder starts with two projects, each with two folders and one drawing set.
    private static State Seed()
    {
        var state = new State();
        foreach (var (id, name) in new[] { (1L, "Tower"), (2L, "Bridge") })
        {
            state.Projects.Add(new Project { ProjectId = id, ProjectUId = "P-" + id.ToString("0000"), ProjectName = name });
            state.Folders.Add(new Folder { id = id * 100 + 1, name = "Drawings", projectId = id });
            state.Folders.Add(new Folder { id = id * 100 + 2, name = "Models", projectId = id });
            state.DrawingSets.Add(new Folder { id = id * 100 + 50, name = "Sheets", projectId = id, folderType = "2" });
        }
        return state;
    }

    public void Save() => File.WriteAllText(Path.Combine(folder, "state.json"), JsonSerializer.Serialize(State));
    public string FilePath(long id) => Path.Combine(folder, "files", id.ToString());
    public IEnumerable<Folder> ProjectFolders(string projectUId) =>
        State.Folders.Where(f => State.Projects.Any(p => p.ProjectId == f.projectId && p.ProjectUId == projectUId));

    public string NewSession()
    {
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        State.Sessions.Add(token);
        Save();
        return token;
    }

    public bool IsSession(string token) => State.Sessions.Contains(token);
    public static string Derive(string kind, string token) => kind + Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(kind + token)))[..16].ToLowerInvariant();
    public string ZoneSession(string token) => Derive("zone", token);
    public bool IsZoneSession(string zone) => State.Sessions.Any(s => ZoneSession(s) == zone);

    // The location hierarchy of an upload: a JSON file with a "Children" list, plain or inside a zip.
    public JsonNode? ReadHierarchy(string path)
    {
        var texts = new List<string>();
        try
        {
            using var zip = ZipFile.OpenRead(path);
            texts.AddRange(zip.Entries.Where(e => e.Name.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
                .Select(e => new StreamReader(e.Open()).ReadToEnd()));
        }
        catch (InvalidDataException)
        {
            texts.Add(File.ReadAllText(path));
        }
        foreach (var text in texts)
        {
            try
            {
                if (JsonNode.Parse(text) is JsonObject o && o["Children"] is JsonArray children)
                    return new JsonObject { ["Children"] = children.DeepClone() };
            }
            catch (JsonException) { }
        }
        return null;
    }
}
