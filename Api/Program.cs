/*
 * Starts the back end for the virtual agency's front end. Each concrete class in the two service
 * assemblies is registered once for every IAplic/IServ interface it implements, and those
 * interfaces are kept in servicos. After Build, the middleware checks bearer tokens first. Then
 * the single POST route finds an interface in servicos by name and picks an overload through
 * Chamadas. It binds the body to that overload, calls it on the instance from the request scope
 * and turns the return value into a file, JSON or an empty 200. The list must be filled before
 * Build, because the route lambda only reads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Aplicacao.Infra;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Seldavio.AgenciaVirtual.BFF.Api;
using Seldavio.AgenciaVirtual.BFF.Aplicacao;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Dominio.Usuarios;

var builder = WebApplication.CreateBuilder(args);

// Every service interface (IAplic…, IServ…) of the two layers with the class that implements it.
var servicos = new List<Type>();
// A class that implements two matching interfaces gets two separate scoped registrations, so
// resolving it through each interface yields two instances per request.
foreach (var classe in new[] { typeof(AplicClasse).Assembly, typeof(IAplicUsuarios).Assembly }.SelectMany(x => x.GetTypes()).Where(x => x.IsClass && !x.IsAbstract))
{
    // Matching uses only the interface name's prefix, so any interface whose name starts with
    // IServ qualifies, whatever its namespace.
    foreach (var servico in classe.GetInterfaces().Where(x => x.Name.StartsWith("IAplic") || x.Name.StartsWith("IServ")))
    {
        builder.Services.AddScoped(servico, classe);
        // When two classes implement the same interface, the interface is added twice; the route
        // still finds it, and the container resolves the last registration.
        servicos.Add(servico);
    }
}

builder.Services.AddHttpContextAccessor();
builder.Services.AddScoped<HelperMensageria>();
builder.Services.AddScoped<ILogotipoRel, LogotipoRel>();

var app = builder.Build();

// A bearer token that TokenService did not sign, or that expired, is refused.
app.Use(async (contexto, proximo) =>
{
    var autorizacao = contexto.Request.Headers.Authorization.ToString();
    // Substring(7) drops the "Bearer " prefix; a request with no Authorization header, or another
    // scheme, goes straight on to the next step.
    if (autorizacao.StartsWith("Bearer ") && !TokenService.ValidateToken(autorizacao.Substring(7).Trim(), app.Configuration))
    {
        contexto.Response.StatusCode = StatusCodes.Status401Unauthorized;
        await contexto.Response.WriteAsync("O Token está expirado ou sem permissão.");
        return;
    }

    await proximo();
});

// api/{Servico}/{Metodo}: {Servico} is the interface name without IAplic (or I); the body's
// properties are the method's parameters by name.
app.MapPost("api/{servico}/{metodo}", async (string servico, string metodo, HttpContext contexto) =>
{
    // Names are compared ignoring case, and the first interface in registration order that fits
    // either form wins: "usuarios" finds IAplicUsuarios, and "ServX" finds IServX through the "I"
    // prefix.
    var tipo = servicos.FirstOrDefault(x => x.Name.Equals("IAplic" + servico, StringComparison.OrdinalIgnoreCase) || x.Name.Equals("I" + servico, StringComparison.OrdinalIgnoreCase));
    if (tipo == null)
        return Results.NotFound($"Serviço {servico} não encontrado.");

    var corpo = await Chamadas.LerCorpo(contexto.Request);
    // Null when no overload of that name has every parameter without a default present in the
    // body.
    var metodoEscolhido = Chamadas.EscolherMetodo(tipo, metodo, corpo);
    if (metodoEscolhido == null)
        return Results.NotFound($"Método {metodo} não encontrado em {servico} com os parâmetros enviados.");

    try
    {
        // Binding happens inside the try, so a body value that cannot convert to the parameter
        // type becomes a 400 with the converter's message.
        var argumentos = metodoEscolhido.GetParameters().Select(x => Chamadas.Argumento(x, corpo, contexto.Request)).ToArray();
        // The service comes from the request scope, so its own scoped dependencies, such as the
        // HttpContext accessor, belong to this request.
        var resultado = metodoEscolhido.Invoke(contexto.RequestServices.GetRequiredService(tipo), argumentos);
        if (resultado is Task tarefa)
        {
            await tarefa;
            // The declared type is only Task, so Task<T>.Result is read by reflection; a plain
            // Task leaves null.
            resultado = metodoEscolhido.ReturnType.IsGenericType ? tarefa.GetType().GetProperty("Result").GetValue(tarefa) : null;
        }

        if (resultado is byte[] arquivo)
            return Results.File(arquivo, "application/octet-stream");

        // Void and Task give an empty 200; any other return type is serialized, so a null result
        // goes out as the JSON text null.
        return metodoEscolhido.ReturnType == typeof(void) || metodoEscolhido.ReturnType == typeof(Task)
            ? Results.Ok()
            : Results.Content(JsonConvert.SerializeObject(resultado), "application/json");
    }
    catch (Exception e)
    {
        // Invoke wraps thrown exceptions in TargetInvocationException, and the helpers' blocking
        // .Result calls add AggregateException; unwrapping both returns the innermost message,
        // such as the body of a back-office error.
        while ((e is TargetInvocationException || e is AggregateException) && e.InnerException != null)
            e = e.InnerException;

        return Results.BadRequest(e.Message);
    }
});

// The link that the bill's second copy points at: the code carries the unit, the bill and their signature.
app.MapGet("api/ImprimirFaturas/Pdf/{codigo}", (string codigo, IAplicImprimirFaturas aplicImprimirFaturas) =>
{
    try
    {
        // If the decoded code fails validation, the service throws and the caller gets a 400 with
        // its message.
        var ucEFatura = aplicImprimirFaturas.ValidarTokenDecodeUcEFaturaPdfFatura(AgenciaVirtualBffHelper.Base64Decode(codigo));
        var pdf = aplicImprimirFaturas.PdfFatura(ucEFatura.CodigoUc, ucEFatura.CodigoFatura);
        return Results.File(AgenciaVirtualBffHelper.ConverteLinkPdfEmBytes(pdf), "application/pdf", $"fatura-{ucEFatura.CodigoFatura}.pdf");
    }
    catch (Exception e)
    {
        return Results.BadRequest(e.Message);
    }
});

app.Run();

public partial class Program
{
}

/// <summary>
/// Binds a call's JSON body (or multipart form, whose files fill the IFormFile members) to the
/// parameters of a service method.
/// </summary>
static class Chamadas
{
    /// <summary>
    /// A form is turned into the same JObject shape as JSON: the key "dto.Nome" with the value "x"
    /// becomes {"dto":{"Nome":"x"}}. Every value is a string, and a field sent twice is joined with
    /// commas by StringValues.ToString. Files are not part of the fields and are attached later by
    /// Argumento.
    /// </summary>
    public static async Task<JObject> LerCorpo(HttpRequest requisicao)
    {
        if (requisicao.HasFormContentType)
        {
            var formulario = await requisicao.ReadFormAsync();
            var corpo = new JObject();
            foreach (var campo in formulario)
            {
                var alvo = corpo;
                var partes = campo.Key.Split('.');
                foreach (var parte in partes.Take(partes.Length - 1))
                    alvo = (JObject)(alvo[parte] ??= new JObject());
                alvo[partes.Last()] = campo.Value.ToString();
            }

            return corpo;
        }

        var texto = await new StreamReader(requisicao.Body).ReadToEndAsync();
        // An empty body becomes an empty object, so methods that need no arguments can still be
        // chosen; a body whose top level is not an object makes Parse throw.
        return string.IsNullOrWhiteSpace(texto) ? new JObject() : JObject.Parse(texto);
    }

    /// <summary>
    /// Among the methods of that name, the one whose parameters the body gives (or that have a
    /// default), preferring the one that takes most of them.
    /// </summary>
    public static MethodInfo EscolherMetodo(Type tipo, string nome, JObject corpo)
    {
        // Only public methods of the interface are searched, and the name is matched ignoring
        // case. When two overloads take the same number of parameters, the first one GetMethods
        // returns wins.
        return tipo.GetMethods()
            .Where(x => x.Name.Equals(nome, StringComparison.OrdinalIgnoreCase))
            .Where(x => x.GetParameters().All(p => p.HasDefaultValue || corpo.GetValue(p.Name, StringComparison.OrdinalIgnoreCase) != null))
            .OrderByDescending(x => x.GetParameters().Length)
            .FirstOrDefault();
    }

    public static object Argumento(ParameterInfo parametro, JObject corpo, HttpRequest requisicao)
    {
        // The parameter name is matched ignoring case against the body's top-level properties
        // only.
        var valor = corpo.GetValue(parametro.Name, StringComparison.OrdinalIgnoreCase);
        if (valor == null)
            return parametro.DefaultValue;

        // Newtonsoft converts form strings to the target types here, so "5" becomes an int; a
        // value that will not convert throws.
        var argumento = valor.ToObject(parametro.ParameterType);
        if (requisicao.HasFormContentType)
        {
            // A form file named "dto.Arquivo" sets the property Arquivo of the dto argument; if no
            // such property exists, the file is skipped. If the form has only files under "dto."
            // and no fields, the body has no "dto" key, so the default was already returned above.
            foreach (var arquivo in requisicao.Form.Files.Where(x => x.Name.StartsWith(parametro.Name + ".", StringComparison.OrdinalIgnoreCase)))
                parametro.ParameterType.GetProperty(arquivo.Name.Substring(parametro.Name.Length + 1), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)?.SetValue(argumento, arquivo);
        }

        return argumento;
    }
}
