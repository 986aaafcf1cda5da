// Stand-in: a small working replacement of the storage service, its sign-in service and its
// service list, speaking the protocol that src/DalraToAPI.cs sends and parses. Accounts come from
// accounts.json; files live under --root DIR, one folder per user; sessions and share links are
// kept in memory, so a restart expires them.
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Nodes;

const string SERVER = "storage.fileshare.example";
string root = Path.GetFullPath(args[Array.IndexOf(args, "--root") + 1]);
JsonNode accounts = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "accounts.json")));
var sessions = new ConcurrentDictionary<string, string>();
var shares = new ConcurrentDictionary<string, Share>();

var builder = WebApplication.CreateSlimBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, 443, l => l.UseHttps(X509Certificate2.CreateFromPemFile(
    "/usr/local/share/ca-certificates/dalrato-stub.crt", "/etc/ssl/private/dalrato-stub.key"))));
var app = builder.Build();

string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
IResult Fail(string errmsg) => Results.Json(new { status = false, errmsg });

// A cloud path maps into the user's folder, or to null when it would leave it.
string Local(string user, string path)
{
    string home = Path.Combine(root, user);
    string full = Path.GetFullPath(Path.Combine(home, (path ?? "").TrimStart('/')));
    return (full + "/").StartsWith(home + "/") ? full : null;
}

// Every storage call needs a known sid; the user it belongs to, else null.
async Task<(string user, IFormCollection form)> Open(HttpRequest req)
{
    IFormCollection form = await req.ReadFormAsync();
    sessions.TryGetValue(form["sid"].ToString(), out string user);
    return (user, form);
}
IResult InvalidProfile() => Results.Json(new { status = false, http_status = "401 Invalid user profile", errmsg = "Invalid user profile." }, statusCode: 401);

app.MapGet("/pi/service.json", () => Results.Json(new { service = accounts["service"] }));

app.MapPost("/r/v/public/login.authenticate", async (HttpRequest req) =>
{
    IFormCollection form = await req.ReadFormAsync();
    JsonNode account = accounts["users"].AsArray().FirstOrDefault(u => (string)u["name"] == form["name"]
        && (string)u["password"] == form["pswd"] && (string)u["service"] == form["service"]);
    if (account == null)
    {
        return Results.Text("status:ERROR\ndescription:Wrong user name, password or service.\n");
    }
    string sid = NewToken();
    sessions[sid] = form["name"];
    Directory.CreateDirectory(Path.Combine(root, form["name"]));
    return Results.Text($"status:OK\nsession:{sid}\nserver:{SERVER}\n");
});

app.MapPost("/storage/bin/api/get_dir.cgi", async (HttpRequest req) =>
{
    var (user, form) = await Open(req);
    if (user == null) return InvalidProfile();
    string dir = Local(user, form["path"]);
    if (dir == null || !Directory.Exists(dir)) return Fail("Folder not found: " + form["path"]);
    var list = Directory.GetDirectories(dir).Order().Select(d => new { name = Path.GetFileName(d), type = "folder" })
        .Concat(Directory.GetFiles(dir).Order().Select(f => new { name = Path.GetFileName(f), type = "file" }));
    return Results.Json(new { status = true, dir_list = list });
});

app.MapPost("/storage/bin/api/put_file.cgi", async (HttpRequest req) =>
{
    var (user, form) = await Open(req);
    if (user == null) return InvalidProfile();
    string file = Local(user, form["path"]);
    IFormFile data = form.Files["data"];
    if (file == null || data == null || !Directory.Exists(Path.GetDirectoryName(file)))
    {
        return Fail("Cannot upload to " + form["path"] + ": folder not found.");
    }
    string stem = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file));
    for (int i = 1; File.Exists(file) || Directory.Exists(file); i++)
    {
        if (form["autorename"] != "yes") return Fail("File exists: " + form["path"]);
        file = $"{stem} ({i}){Path.GetExtension(file)}";
    }
    using (FileStream fs = File.Create(file))
    {
        await data.CopyToAsync(fs);
    }
    return Results.Json(new { status = true });
});

app.MapPost("/storage/bin/api/dropto.cgi", async (HttpRequest req) =>
{
    var (user, form) = await Open(req);
    if (user == null) return InvalidProfile();
    int.TryParse(form["days_valid"], out int days);
    var records = new List<object>();
    foreach (string spath in form["item_list"])
    {
        string local = Local(user, spath);
        if (local == null || !(File.Exists(local) || Directory.Exists(local))) return Fail("Item not found: " + spath);
        string token = NewToken();
        shares[token] = new Share(local, DateTime.UtcNow.AddDays(days), form["passphrase"]);
        records.Add(new { itemname = Path.GetFileName(local), spath, pickup_url = $"https://{SERVER}/pickup/{token}", is_folder = Directory.Exists(local) });
    }
    return Results.Json(new { status = true, dropitem_records = new { list = records } });
});

app.MapGet("/pickup/{token}", (string token, string passphrase) =>
{
    if (!shares.TryGetValue(token, out Share share) || share.Expires < DateTime.UtcNow) return Results.NotFound();
    if (!string.IsNullOrEmpty(share.Passphrase) && share.Passphrase != passphrase) return Results.StatusCode(403);
    if (Directory.Exists(share.Local))
    {
        return Results.Text(string.Join("\n", Directory.GetFileSystemEntries(share.Local).Select(Path.GetFileName).Order()) + "\n");
    }
    return File.Exists(share.Local) ? Results.File(share.Local, "application/octet-stream", Path.GetFileName(share.Local)) : Results.NotFound();
});

app.Run();

record Share(string Local, DateTime Expires, string Passphrase);
