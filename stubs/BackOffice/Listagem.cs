// Listar of the back-office stand-in: filters, sorts, pages and cuts to fields the rows of its data file; not the real servers' query engine.
using System.Globalization;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackOffice;

static class Listagem
{
    const StringComparison Oic = StringComparison.OrdinalIgnoreCase;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly string[] DateFormats = { "dd/MM/yyyy", "dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy HH:mm" };

    public static JArray Listar(List<JObject> rows, JObject q)
    {
        var filters = List(Get(q, "filter")).OfType<JObject>().ToList();
        var fields = List(Get(q, "fields")).Select(Str).Where(f => f.Trim().Length > 0).ToList();
        int page = Int(Get(q, "page"), 1), limit = Int(Get(q, "limit"), 9999);
        var sel = Sort(rows.Where(r => Passes(r, filters)), Get(q, "sort"));
        return new JArray(sel.Skip((page - 1) * limit).Take(limit).Select(r => fields.Count == 0 ? r : Project(r, fields)));
    }

    static bool Passes(JObject row, List<JObject> filters)
    {
        bool? acc = null;
        foreach (var f in filters)
        {
            var path = Str(Get(f, "property")).Split('.');
            var op = Get(f, "operator") is JToken o && !IsNull(o) ? Str(o).ToLowerInvariant() : "equal";
            var fv = Get(f, "value") ?? JValue.CreateNull();
            var m = Values(row, path, 0).Any(v => Test(op, v, fv));
            var and = !Str(Get(f, "and")).Equals("false", Oic);
            acc = acc == null ? m : and ? acc.Value && m : acc.Value || m;
        }
        return acc ?? true;
    }

    // True when a value at the row's dotted path equals the given one.
    public static bool Confere(JObject row, string path, JToken value) => Values(row, path.Split('.'), 0).Any(v => Eq(v, value));

    // Values at a dotted path; through an array, the values of every element.
    static IEnumerable<JToken> Values(JToken t, string[] path, int i)
    {
        if (t is JArray a) return a.SelectMany(e => Values(e, path, i));
        if (i == path.Length) return new[] { t };
        return Values((t as JObject)?.GetValue(path[i], Oic) ?? JValue.CreateNull(), path, i + 1);
    }

    static bool Test(string op, JToken v, JToken fv) => op switch
    {
        "in" => (fv is JArray ? (JArray)fv : List(fv, fv)).Any(x => Eq(v, x)),
        "greater" => Cmp(v, fv) > 0,
        "greaterorequal" => Cmp(v, fv) >= 0,
        "less" => Cmp(v, fv) < 0,
        "lessorequal" => Cmp(v, fv) <= 0,
        "containsall" => Words(fv).Any() && Words(fv).All(w => !IsNull(v) && Str(v).Contains(w, Oic)),
        _ => Eq(v, fv),
    };

    static IEnumerable<string> Words(JToken fv) => fv is JArray a ? a.Select(Str) : Str(fv).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);

    public static bool Eq(JToken a, JToken b)
    {
        if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
        return Nums(a, b) is (double x, double y) ? x == y : Str(a) == Str(b);
    }

    static int? Cmp(JToken a, JToken b)
    {
        if (IsNull(a) || IsNull(b)) return null;
        if (Nums(a, b) is (double x, double y)) return x.CompareTo(y);
        string s = Str(a), t = Str(b);
        return Date(s) is DateTime d && Date(t) is DateTime e ? d.CompareTo(e) : string.CompareOrdinal(s, t);
    }

    // Numeric comparison when one side is a JSON number and the other a number or a numeric string.
    static (double, double)? Nums(JToken a, JToken b) =>
        (IsNumber(a) || IsNumber(b)) && Num(a, true) is double x && Num(b, true) is double y ? (x, y) : null;

    static bool IsNumber(JToken t) => t.Type is JTokenType.Integer or JTokenType.Float;

    public static double? Num(JToken t, bool strings) =>
        t != null && IsNumber(t) ? Convert.ToDouble(((JValue)t).Value, Inv)
        : strings && t?.Type == JTokenType.String && double.TryParse((string)t, NumberStyles.Float, Inv, out var d) ? d : null;

    static DateTime? Date(string s)
    {
        if (DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.None, out var d)) return d;
        if (Regex.IsMatch(s, @"^\d{4}-\d{2}-\d{2}") && DateTimeOffset.TryParse(s, Inv, DateTimeStyles.AssumeUniversal, out var o)) return o.DateTime;
        return null;
    }

    public static IEnumerable<JObject> Sort(IEnumerable<JObject> rows, JToken sort)
    {
        var t = sort?.Type == JTokenType.String && Str(sort).TrimStart().StartsWith('[') ? Parse(Str(sort)) : sort;
        string prop = null; var desc = false;
        if (t is JArray { Count: > 0 } a && a[0] is JObject o)
            (prop, desc) = (Str(Get(o, "property")), Str(Get(o, "direction")).Equals("desc", Oic));
        else if (t?.Type == JTokenType.String && Str(t).Split(' ', StringSplitOptions.RemoveEmptyEntries) is { Length: > 0 } w)
            (prop, desc) = w[0].StartsWith('-') ? (w[0][1..], true) : (w[0], w.Length > 1 && w[1].Equals("desc", Oic));
        if (string.IsNullOrEmpty(prop)) return rows;
        var path = prop.Split('.');
        var cmp = Comparer<JToken>.Create((x, y) => IsNull(x) ? (IsNull(y) ? 0 : -1) : IsNull(y) ? 1 : Cmp(x, y) ?? 0);
        return desc ? rows.OrderByDescending(r => Values(r, path, 0).FirstOrDefault(), cmp) : rows.OrderBy(r => Values(r, path, 0).FirstOrDefault(), cmp);
    }

    static JObject Project(JObject row, List<string> fields)
    {
        var o = new JObject();
        foreach (var f in fields) Copy(row, o, f.Trim().Split('.'), 0);
        return o;
    }

    // Copies one (dotted) field, keeping the row's spelling; a missing field is left out.
    static void Copy(JObject src, JObject dst, string[] path, int i)
    {
        var p = src.Property(path[i], Oic);
        if (p == null) return;
        if (i == path.Length - 1) dst[p.Name] = p.Value.DeepClone();
        else if (p.Value is JObject so)
        {
            if (dst[p.Name] is not JObject d) dst[p.Name] = d = new JObject();
            Copy(so, d, path, i + 1);
        }
        else if (p.Value is JArray sa)
        {
            if (dst[p.Name] is not JArray da || da.Count != sa.Count)
                dst[p.Name] = da = new JArray(sa.Select(e => e is JObject ? new JObject() : e.DeepClone()));
            for (var j = 0; j < sa.Count; j++)
                if (sa[j] is JObject eo && da[j] is JObject dj) Copy(eo, dj, path, i + 1);
        }
    }

    static JToken Get(JObject o, string name) => o?.GetValue(name, Oic);

    // A JSON array given as an array or as a string holding one; otherwise the fallback (or nothing).
    static JArray List(JToken t, JToken fallback = null) =>
        t as JArray ?? (t?.Type == JTokenType.String ? Parse(Str(t)) as JArray : null)
        ?? (fallback == null ? new JArray() : new JArray(fallback));

    static int Int(JToken t, int def) => Num(t, true) is double d && d >= 1 ? (int)d : def;

    public static bool IsNull(JToken t) => t == null || t.Type is JTokenType.Null or JTokenType.Undefined;

    public static string Str(JToken t) => t switch
    {
        null => "",
        JValue { Type: JTokenType.Boolean } b => (bool)b ? "true" : "false",
        JValue v => Convert.ToString(v.Value, Inv) ?? "",
        _ => t.ToString(Formatting.None),
    };

    public static JToken Parse(string s, bool strict = false)
    {
        if (string.IsNullOrWhiteSpace(s)) return null;
        try
        {
            using var r = new JsonTextReader(new StringReader(s)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal };
            return JToken.ReadFrom(r);
        }
        catch (JsonException) when (!strict) { return null; }
    }
}
