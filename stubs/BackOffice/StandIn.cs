// Stand-in for the utility's back-office servers (E2 Comercial, E2 Agência Virtual, report server, Painel NF3e): not the real servers; it filters, stores and returns what its JSON data file holds.
using System.Text.RegularExpressions;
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
    readonly Dictionary<string, JObject> _leituras = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, JObject> _atualizacoes = new(StringComparer.OrdinalIgnoreCase);
    readonly List<string> _pastas = new();
    readonly string _dir, _url;

    // "inserts" names the table of an insert route whose rows are not of its controller, or of a route that stores what is posted
    // though its name is not one of an insert; "leituras" and "atualizacoes" name the reads and updates of a table (see Ler, Atualizar).
    // "include" names more data files (a * matches any name) whose rows and routes join this file's; a GET of Arquivos/{name}
    // answers the file of that name in the folder of a data file.
    public Dados(JObject root, string dir, string url)
    {
        _dir = dir;
        _url = url;
        var files = (root.GetValue("include", Oic) as JArray ?? new JArray()).Select(i => (string)i)
            .SelectMany(i => Directory.GetFiles(Path.Combine(dir, Path.GetDirectoryName(i)), Path.GetFileName(i)).Order());
        foreach (var (part, folder) in files.Select(f => (Listagem.Parse(File.ReadAllText(f), strict: true) as JObject, Path.GetDirectoryName(f))).Prepend((root, dir)))
        {
            // a $file is named relative to the data file that names it
            foreach (var f in part.Descendants().OfType<JProperty>().Where(x => x.Name is "$file").ToList())
                f.Value = Path.Combine(folder, (string)f.Value);
            if (!_pastas.Contains(folder)) _pastas.Add(folder);
            if (part.GetValue("tables", Oic) is JObject t)
                foreach (var p in t.Properties())
                    _tables[p.Name] = _tables.TryGetValue(p.Name, out var rows) ? new JArray(rows.Concat(p.Value)) : p.Value as JArray ?? new JArray();
            if (part.GetValue("routes", Oic) is JObject r)
                foreach (var p in r.Properties()) _routes[p.Name.TrimStart('/')] = p.Value;
            if (part.GetValue("inserts", Oic) is JObject i)
                foreach (var p in i.Properties()) _inserts[p.Name.TrimStart('/')] = (string)p.Value;
            if (part.GetValue("keys", Oic) is JObject k)
                foreach (var p in k.Properties()) _keys[p.Name] = p.Value.Select(x => (string)x).ToArray();
            if (part.GetValue("leituras", Oic) is JObject l)
                foreach (var p in l.Properties()) _leituras[p.Name.TrimStart('/')] = (JObject)p.Value;
            if (part.GetValue("atualizacoes", Oic) is JObject a)
                foreach (var p in a.Properties()) _atualizacoes[p.Name.TrimStart('/')] = (JObject)p.Value;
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
        var consulta = new JObject(req.Query.Select(p => new JProperty(p.Key, p.Value.ToString())));
        try
        {
            if (post && seg.Length >= 2 && seg[^1].Equals("Listar", Oic))
                await Json(ctx, Listagem.Listar(Snapshot(seg[^2]), body as JObject));
            else if (_leituras.TryGetValue(path, out var leitura))
                await Json(ctx, Resolve(Ler(leitura, post ? body : consulta), Variaveis(null)));
            else if (post && _atualizacoes.TryGetValue(path, out var atualizacao))
                await Atualizar(ctx, path, query, atualizacao, body as JObject);
            else if ((post || HttpMethods.IsDelete(req.Method)) && seg.Length >= 3 && seg[2].StartsWith("Remover", Oic))
                await Remover(ctx, path, seg[1], post ? body as JObject : new JObject { ["Id"] = seg[^1] });
            else if (post && seg.Length >= 3 && (Inserts.Any(p => seg[2].StartsWith(p, Oic)) || _inserts.ContainsKey(path)))
                await Insert(ctx, path, query, _inserts.GetValueOrDefault(path, seg[1]), body);
            else if (HttpMethods.IsGet(req.Method) && seg.Length == 2 && seg[0].Equals("Arquivos", Oic) && _pastas.Select(p => Path.Combine(p, seg[1])).FirstOrDefault(File.Exists) is { } arquivo)
                await ctx.Response.Body.WriteAsync(await File.ReadAllBytesAsync(arquivo));
            else if (Route(path, query, out var v))
                await Json(ctx, Resolve(v, Variaveis(null)));
            else if (HttpMethods.IsGet(req.Method) && seg.Length == 2 && req.Query.ContainsKey("filter"))
                await Json(ctx, Listagem.Listar(Snapshot(seg[1]), consulta));
            else
                await Text(ctx, 404, $"sem dados para {path}");
        }
        catch (IOException e) { await Text(ctx, 404, $"sem dados para {path}: {e.Message}"); }
    }

    async Task Insert(HttpContext ctx, string path, string query, string table, JToken body)
    {
        JToken stored = null;
        lock (_lock)
        {
            var rows = Tabela(table);
            var keys = _keys.GetValueOrDefault(table, new[] { "Id" });
            if (body is JObject o) stored = Store(rows, o, keys);
            else if (body is JArray a) stored = new JArray(a.OfType<JObject>().Select(e => Store(rows, e, keys)));
        }
        await Json(ctx, Route(path, query, out var v) ? Resolve(v, Variaveis(stored as JObject ?? stored?.LastOrDefault())) : stored);
    }

    // A row whose key fields (Id, or those the data file's "keys" names for the table) match takes the posted fields (Mesclar);
    // another row joins the table, with a new Id when it carries none.
    static JObject Store(JArray rows, JObject body, string[] keys)
    {
        var row = (JObject)body.DeepClone();
        var p = row.Property("Id", Oic);
        var novo = p == null || Listagem.IsNull(p.Value) || Listagem.Str(p.Value) is "" || Listagem.Num(p.Value, true) == 0;
        var existente = novo && keys.Contains("Id", StringComparer.OrdinalIgnoreCase) ? null
            : rows.OfType<JObject>().FirstOrDefault(r => keys.All(k => Listagem.Eq(r.GetValue(k, Oic), row.GetValue(k, Oic))));
        if (existente != null) return (JObject)Mesclar(existente, row).DeepClone();
        if (novo)
        {
            var max = rows.OfType<JObject>().Select(r => Listagem.Num(r.GetValue("Id", Oic), true)).Where(n => n != null).DefaultIfEmpty(0).Max();
            var id = new JValue((long)Math.Floor(max.Value) + 1);
            if (p == null) row.AddFirst(new JProperty("Id", id)); else p.Value = id;
        }
        rows.Add(row);
        return (JObject)row.DeepClone();
    }

    // Writes the posted fields into the row; a field not posted, or posted null, keeps its value.
    static JObject Mesclar(JObject linha, JObject postado)
    {
        foreach (var p in postado.Properties().Where(p => !Listagem.IsNull(p.Value)))
            if (linha.Property(p.Name, Oic) is { } q) q.Value = p.Value.DeepClone(); else linha.Add(p.Name, p.Value.DeepClone());
        return linha;
    }

    // A read of "leituras": the rows of its "tabela" whose "campos" (a dotted path; "Postado:Linha" where the posted name differs)
    // equal what was posted (a code, a list of codes, an object, or a list of objects; a field that is not posted is not compared),
    // sorted by "ordem"; as a list, or as one row ("um": true; "vazio" when no row matches), or one field of that row ("campo").
    JToken Ler(JObject leitura, JToken postado)
    {
        var campos = (leitura["campos"] ?? new JArray()).Select(c => ((string)c).Split(':')).ToArray();
        var pedidos = postado as JArray ?? new JArray(postado);
        bool Confere(JObject linha, JToken pedido) => pedido is JObject o
            ? campos.All(c => o.Property(c[0], Oic) is not { } p || Listagem.Confere(linha, c[^1], p.Value))
            : campos.Length == 0 || Listagem.Confere(linha, campos[0][^1], pedido);
        var linhas = Listagem.Sort(Snapshot((string)leitura["tabela"]).Where(l => pedidos.Any(p => Confere(l, p))), leitura["ordem"]).ToList();
        if (leitura["campo"] is JValue campo) return linhas.FirstOrDefault()?.GetValue((string)campo, Oic);
        return leitura["um"]?.Value<bool>() == true ? linhas.FirstOrDefault() ?? leitura["vazio"] : new JArray(linhas);
    }

    // An update of "atualizacoes": the posted fields go into the row of its "tabela" whose key ("chave", Id by default;
    // "Postado:Linha" where the posted name differs) is the posted one; the answer is the route's, else the row.
    async Task Atualizar(HttpContext ctx, string path, string query, JObject atualizacao, JObject body)
    {
        var chave = ((string)atualizacao["chave"] ?? "Id").Split(':');
        JObject linha;
        lock (_lock)
        {
            linha = Tabela((string)atualizacao["tabela"]).OfType<JObject>().FirstOrDefault(l => body != null && Listagem.Eq(l.GetValue(chave[^1], Oic), body.GetValue(chave[0], Oic)));
            if (linha != null) linha = (JObject)Mesclar(linha, body).DeepClone();
        }
        if (linha == null) await Text(ctx, 404, $"sem dados para {path}");
        else await Json(ctx, Route(path, query, out var v) ? Resolve(v, Variaveis(linha)) : linha);
    }

    // A removal (…/Remover…): the rows of the controller's table whose key fields (Id, or the data file's "keys") are the posted ones,
    // or, for a DELETE, whose Id ends the path, leave the table.
    async Task Remover(HttpContext ctx, string path, string table, JObject criterio)
    {
        int removidas;
        lock (_lock)
        {
            var rows = Tabela(table);
            var keys = _keys.GetValueOrDefault(table, new[] { "Id" });
            var sai = rows.OfType<JObject>().Where(r => criterio != null && keys.All(k => Listagem.Eq(r.GetValue(k, Oic), criterio.GetValue(k, Oic)))).ToList();
            sai.ForEach(r => r.Remove());
            removidas = sai.Count;
        }
        if (removidas == 0) await Text(ctx, 404, $"sem dados para {path}");
        else await Json(ctx, true);
    }

    JArray Tabela(string table) => _tables.TryGetValue(table, out var rows) ? rows : _tables[table] = new JArray();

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

    // The fields of the row that an insert or update stored, and "url", the stand-in's own address, for links that point back at it.
    JObject Variaveis(JToken linha)
    {
        var vars = linha?.DeepClone() as JObject ?? new JObject();
        vars["url"] = _url;
        return vars;
    }

    // Copies a route value: {"$file": name} becomes the file's bytes in base64; a text "$Campo" becomes that value of vars
    // (e.g. "$id", the new row's Id), and "$Campo" within a text its text.
    JToken Resolve(JToken v, JObject vars) => v switch
    {
        JValue { Type: JTokenType.String } s when Regex.Match((string)s, @"^\$(\w+)$") is { Success: true } m && vars.GetValue(m.Groups[1].Value, Oic) is { } x => x.DeepClone(),
        JValue { Type: JTokenType.String } s when ((string)s).Contains('$') => new JValue(Regex.Replace((string)s, @"\$(\w+)", m => vars.GetValue(m.Groups[1].Value, Oic) is { } x ? Listagem.Str(x) : m.Value)),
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
