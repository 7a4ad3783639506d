// Entry point of the back-office stand-in: `BackOffice [dados.json] [--urls http://127.0.0.1:5100]`; not the real servers.
namespace BackOffice;

public static class Principal
{
    public static void Main(string[] args)
    {
        string file = null, url = "http://127.0.0.1:5100";
        for (var i = 0; i < args.Length; i++)
        {
            if (args[i] == "--urls" && i + 1 < args.Length) url = args[++i];
            else if (args[i].StartsWith("--urls=")) url = args[i]["--urls=".Length..];
            else if (file == null && !args[i].StartsWith("--")) file = args[i];
        }
        file ??= new[] { Path.Combine(AppContext.BaseDirectory, "dados.json"), "dados.json" }.FirstOrDefault(File.Exists) ?? "dados.json";
        var app = StandIn.Build(file, url);
        Console.WriteLine($"stand-in do back-office em {url} com {Path.GetFullPath(file)}");
        app.Run();
    }
}
