using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Seldavio.AgenciaVirtual.BFF.Testes
{
    /// <summary>
    /// The host as the program starts it, its settings pointed at the back-office stand-in, which
    /// runs on a free port of this machine with the sample data file of stubs/BackOffice.
    /// </summary>
    public class Ambiente : WebApplicationFactory<Program>
    {
        private readonly WebApplication _standIn;

        public string UrlStandIn { get; }

        /// <summary>
        /// The folder of the solution, where stubs/BackOffice holds the stand-in's data files.
        /// </summary>
        public static string Raiz { get; } = RaizDaSolucao();

        private static string RaizDaSolucao()
        {
            var raiz = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(raiz, "Seldavio.AgenciaVirtual.BFF.sln")))
                raiz = Path.GetDirectoryName(raiz);
            return raiz;
        }

        public Ambiente()
        {
            var porta = new TcpListener(IPAddress.Loopback, 0);
            porta.Start();
            UrlStandIn = $"http://127.0.0.1:{((IPEndPoint)porta.LocalEndpoint).Port}";
            porta.Stop();

            _standIn = BackOffice.StandIn.Build(Path.Combine(Raiz, "stubs", "BackOffice", "dados.json"), UrlStandIn);
            _standIn.StartAsync().Wait();
        }

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            builder.ConfigureAppConfiguration((_, configuracao) => configuracao.AddInMemoryCollection(new Dictionary<string, string>
            {
                ["UrlE2Comercial"] = UrlStandIn + "/E2Comercial/",
                ["UrlE2AgenciaVirtual"] = UrlStandIn + "/E2AgenciaVirtual/",
                ["UrlApiQuery"] = UrlStandIn + "/ApiQuery/",
                ["UrlPainelNF3e"] = UrlStandIn + "/PainelNF3e/",
                ["UrlApiSeldavioGeral"] = UrlStandIn + "/Geral",
                ["UrlMensageria"] = UrlStandIn + "/Mensageria/",
                ["UrlGoogleUserInfo"] = UrlStandIn + "/Google/oauth2/v3/userinfo",
                ["UrlFacebookMe"] = UrlStandIn + "/Facebook/me?fields=id,name,email",
                ["UrlE2AgenciaVirtualBff"] = "http://localhost/",
            }));
        }

        /// <summary>
        /// POST api/{servico}/{metodo} with the parameters as the JSON body, as the portal calls it.
        /// </summary>
        public HttpResponseMessage Chamar(string servico, string metodo, object parametros, string token = null)
        {
            var requisicao = new HttpRequestMessage(HttpMethod.Post, $"api/{servico}/{metodo}")
            {
                Content = new StringContent(JsonConvert.SerializeObject(parametros ?? new { }), Encoding.UTF8, "application/json")
            };
            if (token != null)
                requisicao.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

            return CreateClient().SendAsync(requisicao).Result;
        }

        /// <summary>
        /// The call's answer as JSON; a status other than success fails with the answer's body.
        /// </summary>
        public JToken Resposta(string servico, string metodo, object parametros, string token = null)
        {
            var resposta = Chamar(servico, metodo, parametros, token);
            var texto = resposta.Content.ReadAsStringAsync().Result;
            Assert.True(resposta.IsSuccessStatusCode, $"{servico}/{metodo}: {(int)resposta.StatusCode} {texto}");
            return string.IsNullOrEmpty(texto) ? null : JToken.Parse(texto);
        }

        /// <summary>
        /// Signs in a sample user of the data files (password Senha@123): the session token and the
        /// parent protocol that the sign-in opened.
        /// </summary>
        public (string Token, int Protocolo) Entrar(string email)
        {
            var resposta = Resposta("Usuarios", "Autenticar", new { dto = new { EmailInscricao = email, Senha = "Senha@123" } });
            return (resposta["Token"].ToString(), (int)resposta["Protocolo"]);
        }

        /// <summary>
        /// The message of a call that the host refuses with 400.
        /// </summary>
        public string Erro(string servico, string metodo, object parametros, string token = null)
        {
            var resposta = Chamar(servico, metodo, parametros, token);
            Assert.Equal(HttpStatusCode.BadRequest, resposta.StatusCode);
            return resposta.Content.ReadAsStringAsync().Result.Trim('"');
        }

        /// <summary>
        /// The rows that the stand-in holds for a controller, as a Listar of the back office returns them.
        /// </summary>
        public JArray Tabela(string controller)
        {
            using var cliente = new HttpClient();
            var corpo = new StringContent("{}", Encoding.UTF8, "application/json");
            var texto = cliente.PostAsync($"{UrlStandIn}/E2Comercial/{controller}/Listar", corpo).Result.Content.ReadAsStringAsync().Result;
            return (JArray)JObject.Parse(texto)["Content"];
        }

        /// <summary>
        /// The last row of a stand-in table that passes the filter.
        /// </summary>
        public JToken Linha(string tabela, Func<JToken, bool> filtro) => Tabela(tabela).Last(filtro);

        /// <summary>
        /// The last row of a stand-in table stored under the given protocol.
        /// </summary>
        public JToken Linha(string tabela, int codigoAtendimento) => Linha(tabela, x => (int?)x["CodigoAtendimento"] == codigoAtendimento);

        /// <summary>
        /// The parent of a protocol, as the stand-in's Atendimento table holds it.
        /// </summary>
        public int? ProtocoloPai(int protocolo) => (int?)Linha("Atendimento", x => (int)x["Id"] == protocolo)["CodigoAtendimentoPai"];

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _standIn.StopAsync().Wait();
        }
    }

    [CollectionDefinition(nameof(Ambiente))]
    public class ColecaoAmbiente : ICollectionFixture<Ambiente>
    {
    }
}
