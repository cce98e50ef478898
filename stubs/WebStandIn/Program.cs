// Stands in for the outside servers that RunAnalyzer's WebRequestor calls (point WEBREQUESTOR_SERVER
// here): Fitbit's OAuth 2 sign-in (authorization code, token) and web API (profile, activity list
// with paging, TCX download, HTTP 429 once the request budget is spent), Bing Maps' static map (a
// plain image of the requested size; no map is rendered) and the update server (versions document,
// setup download). It serves only what it is started with:
//   WebStandIn PORT TCX_FOLDER VERSIONS_FILE SETUP_FOLDER [CLIENT_ID CLIENT_SECRET] [REQUEST_BUDGET]
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Web;
using System.Xml.Linq;

var (tcxFolder, versionsFile, setupFolder) = (args[1], args[2], args[3]);
var (clientId, clientSecret) = args.Length >= 6 ? (args[4], args[5]) : ("YOUR_FITBIT_CLIENT_ID", "YOUR_FITBIT_CLIENT_SECRET");
var budget = args.Length % 2 == 1 ? int.Parse(args[args.Length - 1]) : int.MaxValue;
var codes = new Dictionary<string, string>();
var tokens = new HashSet<string>();
// One activity per TCX file (its first Activity: Sport and Id), ascending by start time.
var activities = Directory.GetFiles(tcxFolder, "*.tcx").Select(file =>
{
    var activity = XDocument.Load(file).Descendants().First(e => e.Name.LocalName == "Activity");
    var id = activity.Elements().First(e => e.Name.LocalName == "Id").Value;
    return (File: file, Sport: (string)activity.Attribute("Sport"), Id: id, Start: DateTime.Parse(id));
}).OrderBy(a => a.Start).ToList();

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{args[0]}/");
listener.Start();
Console.WriteLine($"Listening on http://127.0.0.1:{args[0]}/");
while (true)
{
    var context = listener.GetContext();
    try
    {
        Serve(context.Request, context.Response);
    }
    catch (Exception ex)
    {
        Answer(context.Response, 500, ex.Message);
    }
}

void Serve(HttpListenerRequest request, HttpListenerResponse response)
{
    var path = request.Url.AbsolutePath;
    var query = request.QueryString;
    var self = $"http://{request.Url.Authority}";
    if (path == "/oauth2/authorize")
    {
        if (query["client_id"] != clientId || query["redirect_uri"] == null) Answer(response, 400, "unknown client or no redirect_uri");
        else
        {
            // A one-time code for exactly the scopes asked.
            var code = Guid.NewGuid().ToString("N");
            codes[code] = query["scope"] ?? "";
            response.Redirect($"{query["redirect_uri"]}?code={code}&state={Uri.EscapeDataString(query["state"] ?? "")}");
            response.Close();
        }
    }
    else if (path == "/oauth2/token")
    {
        var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
        var code = form["code"] ?? "";
        if (request.Headers["Authorization"] != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{clientId}:{clientSecret}"))) Answer(response, 401, "invalid client credentials");
        else if (form["grant_type"] != "authorization_code" || !codes.TryGetValue(code, out var scope)) Answer(response, 400, "invalid grant");
        else
        {
            codes.Remove(code);
            var token = Guid.NewGuid().ToString("N");
            tokens.Add(token);
            Answer(response, 200, new { token_type = "Bearer", access_token = token, expires_in = 28800, scope });
        }
    }
    else if (path.StartsWith("/1/user/-/"))
    {
        var authorization = request.Headers["Authorization"] ?? "";
        if (!authorization.StartsWith("Bearer ") || !tokens.Contains(authorization.Substring(7))) Answer(response, 401, "invalid token");
        else if (budget-- <= 0) Answer(response, 429, "too many requests");
        else if (path == "/1/user/-/profile.json")
        {
            var since = activities.Select(a => a.Start).DefaultIfEmpty(DateTime.Today).First();
            Answer(response, 200, new { user = new { memberSince = since.ToString("yyyy-MM-dd") } });
        }
        else if (path == "/1/user/-/activities/list.json")
        {
            var after = DateTime.Parse(query["afterDate"]);
            int limit = int.Parse(query["limit"]), offset = int.Parse(query["offset"]);
            var found = activities.Select((a, index) => (a, index)).Where(x => x.a.Start > after).ToList();
            var next = offset + limit < found.Count ? $"{self}{path}?afterDate={query["afterDate"]}&sort=asc&limit={limit}&offset={offset + limit}" : "";
            Answer(response, 200, new
            {
                activities = found.Skip(offset).Take(limit).Select(x => new { activityName = x.a.Sport, startTime = x.a.Id, tcxLink = $"{self}/1/user/-/activities/{x.index}.tcx" }),
                pagination = new { next, offset, limit }
            });
        }
        else if (path.StartsWith("/1/user/-/activities/") && int.TryParse(Path.GetFileNameWithoutExtension(path), out var index) && index < activities.Count)
            Answer(response, 200, File.ReadAllBytes(activities[index].File), "application/vnd.garmin.tcx+xml");
        else Answer(response, 404, "not found");
    }
    else if (path == "/REST/v1/Imagery/Map/Road" || path == "/REST/v1/Imagery/Map/Aerial")
    {
        var size = query["mapSize"].Split(',').Select(int.Parse).ToArray();
        using var image = new Bitmap(size[0], size[1]);
        using (var g = Graphics.FromImage(image)) g.Clear(path.EndsWith("Road") ? Color.Beige : Color.DarkOliveGreen);
        using var png = new MemoryStream();
        image.Save(png, ImageFormat.Png);
        Answer(response, 200, png.ToArray(), "image/png");
    }
    else if (path == "/versions.json")
    {
        // Each version's setup file is the one its DownloadUrl names; size and link come from here.
        var document = JsonNode.Parse(File.ReadAllText(versionsFile));
        foreach (var version in document["Versions"].AsArray())
        {
            var name = Path.GetFileName((string)version["DownloadUrl"]);
            version["Size"] = new FileInfo(Path.Combine(setupFolder, name)).Length;
            version["DownloadUrl"] = $"{self}/setup/{name}";
        }
        Answer(response, 200, document);
    }
    else if (path.StartsWith("/setup/") && File.Exists(Path.Combine(setupFolder, Path.GetFileName(path))))
        Answer(response, 200, File.ReadAllBytes(Path.Combine(setupFolder, Path.GetFileName(path))), "application/octet-stream");
    else Answer(response, 404, "not found");
}

// Sends bytes as they are, a string as text, anything else as JSON.
static void Answer(HttpListenerResponse response, int status, object body, string type = null)
{
    var bytes = body as byte[] ?? Encoding.UTF8.GetBytes(body as string ?? JsonSerializer.Serialize(body));
    response.StatusCode = status;
    response.ContentType = type ?? (body is string ? "text/plain" : "application/json");
    response.OutputStream.Write(bytes, 0, bytes.Length);
    response.Close();
}
