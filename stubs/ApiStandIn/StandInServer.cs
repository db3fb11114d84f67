// Stand-in server for this project's tests and runs (not part of the program): it answers the HTTP
// calls the program makes to DATEVconnect (DATEV desktop API), the DATEV online APIs, the vendor's
// update feed, log upload and download servers. It holds no answers of its own: every GET is served
// from a file in the data folder, and what is posted is stored there. See README.md for the layout.

using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ApiStandIn;

public static class StandInServer
{
  static readonly SemaphoreSlim _gate = new(1, 1);
  static readonly JsonSerializerOptions _indented = new() { WriteIndented = true };

  /// <summary>
  /// Builds the server from command-line arguments (<c>--urls URL --data DIR</c>); not started yet.
  /// </summary>
  public static WebApplication Build(string[] args)
  {
    var builder = WebApplication.CreateBuilder(args);
    string data = builder.Configuration["data"];
    if (string.IsNullOrEmpty(data))
      throw new ArgumentException("missing argument: --data DIR");
    string dataDir = Path.GetFullPath(data);
    Directory.CreateDirectory(dataDir);

    var app = builder.Build();
    app.Run(ctx => HandleAsync(ctx, dataDir));
    return app;
  }

  /// <summary>
  /// Builds and starts the server in-process (for tests). With port 0 a free port is chosen:
  /// read the address from <c>app.Urls</c>. Stop it with <c>await app.StopAsync()</c> / DisposeAsync.
  /// </summary>
  public static async Task<WebApplication> StartAsync(string dataDir, string url = "http://127.0.0.1:0")
  {
    var app = Build(["--urls", url, "--data", dataDir]);
    await app.StartAsync();
    return app;
  }

  static async Task HandleAsync(HttpContext ctx, string dataDir)
  {
    var request = ctx.Request;
    if (!IsAuthorized(request, dataDir, out var challenges))
    {
      ctx.Response.StatusCode = StatusCodes.Status401Unauthorized;
      foreach (var challenge in challenges)
        ctx.Response.Headers.Append("WWW-Authenticate", challenge);
      return;
    }

    var segments = (request.Path.Value ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries).ToList();

    if (segments.Count == 0 || segments[0].StartsWith('_')
        || segments.Any(s => s == "." || s == ".." || s.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || s.Contains('\\')))
    {
      ctx.Response.StatusCode = StatusCodes.Status404NotFound;
      return;
    }
    string basePath = Path.Combine([dataDir, .. segments]);

    if (HttpMethods.IsGet(request.Method) || HttpMethods.IsHead(request.Method))
      await ServeAsync(ctx, basePath);
    else if (HttpMethods.IsPost(request.Method) || HttpMethods.IsPut(request.Method) || HttpMethods.IsPatch(request.Method))
      await StorePostedAsync(ctx, dataDir, basePath, segments);
    else
      ctx.Response.StatusCode = StatusCodes.Status405MethodNotAllowed;
  }

  /// <summary>
  /// DATA/_auth.json: {"basic":{"user":"u","password":"p"}, "bearer":"token"} (either or both).
  /// Without that file every request is let in.
  /// </summary>
  static bool IsAuthorized(HttpRequest request, string dataDir, out List<string> challenges)
  {
    challenges = [];
    string authFile = Path.Combine(dataDir, "_auth.json");
    if (!File.Exists(authFile))
      return true;

    var auth = JsonNode.Parse(File.ReadAllText(authFile));
    string header = request.Headers.Authorization.ToString();
    int space = header.IndexOf(' ');
    string scheme = space > 0 ? header[..space] : header;
    string value = space > 0 ? header[(space + 1)..].Trim() : "";

    var basic = auth?["basic"];
    if (basic != null)
    {
      challenges.Add("Basic realm=\"ApiStandIn\"");
      if (scheme.Equals("Basic", StringComparison.OrdinalIgnoreCase))
      {
        string expected = $"{basic["user"]?.GetValue<string>()}:{basic["password"]?.GetValue<string>()}";
        try
        {
          if (Encoding.UTF8.GetString(Convert.FromBase64String(value)) == expected)
            return true;
        }
        catch (FormatException)
        {
        }
      }
    }

    string bearer = auth?["bearer"]?.GetValue<string>();
    if (bearer != null)
    {
      challenges.Add("Bearer");
      if (scheme.Equals("Bearer", StringComparison.OrdinalIgnoreCase) && value == bearer)
        return true;
    }

    return false;
  }

  /// <summary>
  /// GET: DATA/&lt;path&gt;/&lt;query&gt;.json (query given and that file exists), else DATA/&lt;path&gt;,
  /// else DATA/&lt;path&gt;.json, else 404. A JSON array gets the header Total-Items (its length) and,
  /// when not served from a query file, is paged by the query parameters skip and top.
  /// </summary>
  static async Task ServeAsync(HttpContext ctx, string basePath)
  {
    string query = ctx.Request.QueryString.HasValue ? ctx.Request.QueryString.Value[1..] : "";
    string file = null;
    bool byQuery = false;
    if (query.Length > 0)
    {
      string queryFile = Path.Combine(basePath, QueryFileName(query) + ".json");
      if (File.Exists(queryFile))
      {
        file = queryFile;
        byQuery = true;
      }
    }
    if (file == null && File.Exists(basePath))
      file = basePath;
    if (file == null && File.Exists(basePath + ".json"))
      file = basePath + ".json";
    if (file == null)
    {
      ctx.Response.StatusCode = StatusCodes.Status404NotFound;
      return;
    }

    if (!file.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
    {
      ctx.Response.ContentType = "application/octet-stream";
      await ctx.Response.SendFileAsync(file);
      return;
    }

    string text;
    await _gate.WaitAsync();
    try
    {
      text = await File.ReadAllTextAsync(file);
    }
    finally
    {
      _gate.Release();
    }

    if (TryParse(text) is JsonArray array)
    {
      ctx.Response.Headers["Total-Items"] = array.Count.ToString();
      bool hasSkip = int.TryParse(ctx.Request.Query["skip"], out int skip);
      bool hasTop = int.TryParse(ctx.Request.Query["top"], out int top);
      if (!byQuery && (hasSkip || hasTop))
      {
        var page = array.Skip(Math.Max(skip, 0));
        if (hasTop)
          page = page.Take(Math.Max(top, 0));
        text = new JsonArray(page.Select(n => n?.DeepClone()).ToArray()).ToJsonString(_indented);
      }
    }

    ctx.Response.ContentType = "application/json; charset=utf-8";
    await ctx.Response.WriteAsync(text);
  }

  /// <summary>
  /// POST/PUT/PATCH: stored under DATA/_posted/&lt;path&gt;/&lt;n&gt;.json (JSON body), &lt;n&gt;.bin (other body),
  /// &lt;n&gt;-&lt;file name&gt; (multipart files) and &lt;n&gt;.fields.json (multipart fields). A JSON body is then
  /// added to the GET file of the same path (DATA/&lt;path&gt;.json): appended if that file holds an array
  /// (answer 201 with the posted JSON); if it holds an object and the body is one field {"k": v}, v is
  /// added to the object's array "ks" and taken out of its other arrays whose name ends in "ks" (answer
  /// 201 with the updated object). Otherwise the answer is 200 with the posted JSON, or {}.
  /// </summary>
  static async Task StorePostedAsync(HttpContext ctx, string dataDir, string basePath, List<string> segments)
  {
    var request = ctx.Request;
    string postedDir = Path.Combine([dataDir, "_posted", .. segments]);

    IFormCollection form = null;
    byte[] body = null;
    if (request.HasFormContentType)
    {
      try
      {
        form = await request.ReadFormAsync();
      }
      catch (Exception ex) when (ex is InvalidDataException || ex is IOException)
      {
        form = null;
      }
    }
    if (form == null)
    {
      using var ms = new MemoryStream();
      await request.Body.CopyToAsync(ms);
      body = ms.ToArray();
    }

    JsonNode posted = body != null ? TryParse(Encoding.UTF8.GetString(body)) : null;
    int status = StatusCodes.Status200OK;
    JsonNode reply = posted ?? new JsonObject();

    await _gate.WaitAsync();
    try
    {
      Directory.CreateDirectory(postedDir);
      int n = NextNumber(postedDir);

      if (form != null)
      {
        foreach (var formFile in form.Files)
        {
          string name = Path.GetFileName(formFile.FileName ?? "");
          if (string.IsNullOrEmpty(name))
            name = formFile.Name;
          string target = Path.Combine(postedDir, $"{n}-{name}");
          for (int i = 2; File.Exists(target); i++)
            target = Path.Combine(postedDir, $"{n}-{i}-{name}");
          await using var stream = File.Create(target);
          await formFile.CopyToAsync(stream);
        }
        if (form.Count > 0)
        {
          var fields = new JsonObject();
          foreach (var field in form)
            fields[field.Key] = field.Value.ToString();
          await File.WriteAllTextAsync(Path.Combine(postedDir, $"{n}.fields.json"), fields.ToJsonString(_indented));
        }
      }
      else if (posted != null)
      {
        await File.WriteAllTextAsync(Path.Combine(postedDir, $"{n}.json"), posted.ToJsonString(_indented));
      }
      else if (body.Length > 0)
      {
        await File.WriteAllBytesAsync(Path.Combine(postedDir, $"{n}.bin"), body);
      }

      string listFile = File.Exists(basePath + ".json") ? basePath + ".json"
        : basePath.EndsWith(".json", StringComparison.OrdinalIgnoreCase) && File.Exists(basePath) ? basePath
        : null;
      if (posted != null && listFile != null)
      {
        var current = TryParse(await File.ReadAllTextAsync(listFile));
        if (current is JsonArray list)
        {
          list.Add(posted.DeepClone());
          await File.WriteAllTextAsync(listFile, list.ToJsonString(_indented));
          status = StatusCodes.Status201Created;
        }
        else if (current is JsonObject obj && posted is JsonObject one && one.Count == 1
                 && one.First().Value is JsonValue value && obj[one.First().Key + "s"] is JsonArray into)
        {
          string listName = one.First().Key + "s";
          if (!into.Any(x => JsonNode.DeepEquals(x, value)))
            into.Add(value.DeepClone());
          foreach (var other in obj.Where(p => p.Key != listName && p.Key.EndsWith(listName) && p.Value is JsonArray).ToList())
          {
            var otherList = (JsonArray)other.Value;
            foreach (var item in otherList.Where(x => JsonNode.DeepEquals(x, value)).ToList())
              otherList.Remove(item);
          }
          await File.WriteAllTextAsync(listFile, obj.ToJsonString(_indented));
          status = StatusCodes.Status201Created;
          reply = obj.DeepClone();
        }
      }
    }
    finally
    {
      _gate.Release();
    }

    ctx.Response.StatusCode = status;
    ctx.Response.ContentType = "application/json; charset=utf-8";
    await ctx.Response.WriteAsync(reply.ToJsonString());
  }

  /// <summary>
  /// The query as a file name: decoded, then every character other than a letter, digit, '-', '.',
  /// '_' or '=' becomes '_' ("year=2023", "top=500_skip=0").
  /// </summary>
  public static string QueryFileName(string query)
  {
    string decoded = Uri.UnescapeDataString(query.TrimStart('?'));
    var sb = new StringBuilder(decoded.Length);
    foreach (char c in decoded)
      sb.Append(char.IsAsciiLetterOrDigit(c) || c == '-' || c == '.' || c == '_' || c == '=' ? c : '_');
    return sb.ToString();
  }

  static int NextNumber(string dir)
  {
    int max = 0;
    foreach (var path in Directory.EnumerateFiles(dir))
    {
      string name = Path.GetFileName(path);
      int end = 0;
      while (end < name.Length && char.IsAsciiDigit(name[end]))
        end++;
      if (end > 0 && int.TryParse(name[..end], out int number) && number > max)
        max = number;
    }
    return max + 1;
  }

  static JsonNode TryParse(string text)
  {
    if (string.IsNullOrWhiteSpace(text))
      return null;
    try
    {
      return JsonNode.Parse(text);
    }
    catch (JsonException)
    {
      return null;
    }
  }
}
