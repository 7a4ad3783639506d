// Stand-in for the utility's back-office servers (E2 Comercial, E2 Agência Virtual, report server, Painel NF3e, general API, messaging): not the real servers; it filters, stores and returns what its JSON data file holds.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackOffice;

public static class StandIn
{
    public static WebApplication Build(string dataFile, string url)
    {
        var full = Path.GetFullPath(dataFile);
        var root = Listagem.Parse(File.ReadAllText(full), strict: true) as JObject ?? new JObject();
        var dados = new Dados(root, Path.GetDirectoryName(full), url.TrimEnd('/'));
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls(url);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var app = builder.Build();
        app.Run(dados.Answer);
        return app;
    }
}

sealed class Dados
{
    static readonly string[] Inserts = { "Inserir", "Insere", "Salvar", "Gerar", "Gera", "Adcionar", "Adicionar", "Inicia", "Registrar" };
    const StringComparison Oic = StringComparison.OrdinalIgnoreCase;
    readonly object _lock = new();
    readonly Dictionary<string, JArray> _tables = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, JToken> _routes = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, string> _inserts = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, string[]> _keys = new(StringComparer.OrdinalIgnoreCase);
    readonly string _dir, _url;

    // "inserts" names the table of an insert route whose rows are not of its controller.
    // "include" names more data files (a * matches any name) whose rows and routes join this file's.
    public Dados(JObject root, string dir, string url)
    {
        _dir = dir;
        _url = url;
        var files = (root.GetValue("include", Oic) as JArray ?? new JArray()).Select(i => (string)i)
            .SelectMany(i => Directory.GetFiles(Path.Combine(dir, Path.GetDirectoryName(i)), Path.GetFileName(i)).Order());
        foreach (var (part, folder) in files.Select(f => (Listagem.Parse(File.ReadAllText(f), strict: true) as JObject, Path.GetDirectoryName(f))).Prepend((root, dir)))
        {
            // a $file is named relative to the data file that names it
            foreach (var f in part.Descendants().OfType<JProperty>().Where(x => x.Name is "$file" or "$bytes").ToList())
                f.Value = Path.Combine(folder, (string)f.Value);
            if (part.GetValue("tables", Oic) is JObject t)
                foreach (var p in t.Properties())
                    _tables[p.Name] = _tables.TryGetValue(p.Name, out var rows) ? new JArray(rows.Concat(p.Value)) : p.Value as JArray ?? new JArray();
            if (part.GetValue("routes", Oic) is JObject r)
                foreach (var p in r.Properties()) _routes[p.Name.TrimStart('/')] = p.Value;
            if (part.GetValue("inserts", Oic) is JObject i)
                foreach (var p in i.Properties()) _inserts[p.Name.TrimStart('/')] = (string)p.Value;
            if (part.GetValue("keys", Oic) is JObject k)
                foreach (var p in k.Properties()) _keys[p.Name] = p.Value.Select(x => (string)x).ToArray();
        }
    }

    public async Task Answer(HttpContext ctx)
    {
        var req = ctx.Request;
        var path = (req.Path.Value ?? "").Trim('/');
        if (path.Length == 0) { await Text(ctx, 200, "ok"); return; }
        var seg = path.Split('/');
        var query = req.QueryString.HasValue ? req.QueryString.Value[1..] : null;
        var post = HttpMethods.IsPost(req.Method);
        var body = post ? Listagem.Parse(await new StreamReader(req.Body).ReadToEndAsync()) : null;
        try
        {
            if (post && seg.Length >= 2 && seg[^1].Equals("Listar", Oic))
                await Json(ctx, Listagem.Listar(Snapshot(seg[^2]), body as JObject));
            else if (post && seg.Length >= 3 && Inserts.Any(p => seg[2].StartsWith(p, Oic)))
                await Insert(ctx, path, query, _inserts.GetValueOrDefault(path, seg[1]), body);
            else if (Route(path, query, out var v) && v is JObject { Count: 1 } b && b["$bytes"] is JValue arquivo)
                await ctx.Response.Body.WriteAsync(await File.ReadAllBytesAsync((string)arquivo));
            else if (Route(path, query, out v))
                await Json(ctx, Resolve(v, null));
            else if (HttpMethods.IsGet(req.Method) && seg.Length == 2 && req.Query.ContainsKey("filter"))
                await Json(ctx, Listagem.Listar(Snapshot(seg[1]), new JObject(req.Query.Select(p => new JProperty(p.Key, p.Value.ToString())))));
            else
                await Text(ctx, 404, $"sem dados para {path}");
        }
        catch (IOException e) { await Text(ctx, 404, $"sem dados para {path}: {e.Message}"); }
    }

    async Task Insert(HttpContext ctx, string path, string query, string table, JToken body)
    {
        JToken id = null, stored = null;
        lock (_lock)
        {
            if (!_tables.TryGetValue(table, out var rows)) _tables[table] = rows = new JArray();
            var keys = _keys.GetValueOrDefault(table, new[] { "Id" });
            if (body is JObject o) stored = Store(rows, o, keys, out id);
            else if (body is JArray a) stored = new JArray(a.OfType<JObject>().Select(e => Store(rows, e, keys, out id)));
        }
        var vars = new Dictionary<string, JToken> { ["$id"] = id, ["$row"] = stored };
        await Json(ctx, Route(path, query, out var v) ? Resolve(v, vars) : stored);
    }

    // A row whose key fields (Id, or those the data file's "keys" names for the table) match is replaced.
    static JObject Store(JArray rows, JObject body, string[] keys, out JToken id)
    {
        var row = (JObject)body.DeepClone();
        var p = row.Property("Id", Oic);
        if (p == null || Listagem.IsNull(p.Value) || Listagem.Str(p.Value) is "" || Listagem.Num(p.Value, true) == 0)
        {
            var max = rows.OfType<JObject>().Select(r => Listagem.Num(r.GetValue("Id", Oic), true)).Where(n => n != null).DefaultIfEmpty(0).Max();
            id = new JValue((long)Math.Floor(max.Value) + 1);
            if (p == null) row.AddFirst(new JProperty("Id", id)); else p.Value = id;
        }
        else id = p.Value.DeepClone();
        var at = rows.ToList().FindIndex(r => r is JObject ro && keys.All(k => Listagem.Eq(ro.GetValue(k, Oic), row.GetValue(k, Oic))));
        if (at >= 0) rows[at] = row; else rows.Add(row);
        return (JObject)row.DeepClone();
    }

    List<JObject> Snapshot(string table)
    {
        lock (_lock)
            return _tables.TryGetValue(table, out var rows) ? rows.OfType<JObject>().Select(r => (JObject)r.DeepClone()).ToList() : new List<JObject>();
    }

    bool Route(string path, string query, out JToken v)
    {
        v = null;
        return query != null && (_routes.TryGetValue($"{path}?{query}", out v) || _routes.TryGetValue($"{path}?{Uri.UnescapeDataString(query)}", out v))
            || _routes.TryGetValue(path, out v);
    }

    // Copies a route value: {"$file": name} becomes the file's bytes in base64; "$id"/"$row" are replaced when vars is given;
    // "$url" in a text becomes the stand-in's own address, for links that point back at it.
    JToken Resolve(JToken v, Dictionary<string, JToken> vars) => v switch
    {
        JValue { Type: JTokenType.String } s when vars != null && vars.TryGetValue((string)s, out var x) => x?.DeepClone() ?? JValue.CreateNull(),
        JValue { Type: JTokenType.String } s when ((string)s).Contains("$url") => new JValue(((string)s).Replace("$url", _url)),
        JObject { Count: 1 } o when o["$file"] is JValue f => new JValue(Convert.ToBase64String(File.ReadAllBytes(Path.Combine(_dir, (string)f)))),
        JObject o => new JObject(o.Properties().Select(p => new JProperty(p.Name, Resolve(p.Value, vars)))),
        JArray a => new JArray(a.Select(e => Resolve(e, vars))),
        _ => v.DeepClone(),
    };

    // A {"$raw": value} answer goes out as it is, for the sign-in providers, which have no envelope.
    static Task Json(HttpContext ctx, JToken content)
    {
        ctx.Response.ContentType = "application/json; charset=utf-8";
        var raw = content is JObject { Count: 1 } o ? o["$raw"] : null;
        return ctx.Response.WriteAsync((raw ?? new JObject { ["Content"] = content ?? JValue.CreateNull() }).ToString(Formatting.None));
    }

    static Task Text(HttpContext ctx, int status, string text)
    {
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "text/plain; charset=utf-8";
        return ctx.Response.WriteAsync(text);
    }
}
