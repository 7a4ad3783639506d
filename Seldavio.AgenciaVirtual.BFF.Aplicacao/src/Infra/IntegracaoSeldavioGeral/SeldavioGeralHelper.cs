/*
 * Fetches user, branch, company, last-used-company and permission records from a remote HTTP API
 * whose base address comes from the configuration key "UrlApiSeldavioGeral". Each public method
 * strips "Bearer" from the token it is given and builds a new client through CriarHttpClient. It
 * then sends a blocking GET and, on 200, reads the body as a UseHttpBaseMessage envelope whose
 * Content is deserialized again into the requested view type. Any other status becomes an
 * exception, and the only state shared between calls is the injected configuration plus the global
 * JsonConvert defaults that CriarHttpClient replaces.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra.IntegracaoSeldavioGeral.View;
using Seldavio.NetCore.Infra.Base.Http;
using Seldavio.NetCore.Infra.Base.Json;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra.IntegracaoSeldavioGeral
{
    public class SeldavioGeralHelper : ISeldavioGeralHelper
    {
        /// <summary>
        /// Read by RecuperarUrlApi on every request; the base URL is never cached in this class.
        /// </summary>
        private readonly IConfiguration _configuration;

        public SeldavioGeralHelper(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public UsuarioView RecuperarUsuario(int codigoUsuario, string accessToken)
        {
            // Removes every occurrence of "Bearer", so callers may pass either the bare token or a
            // full header value, and the prefix is added back once when the header is built; a
            // null token throws here before any request is made.
            accessToken = accessToken.Replace("Bearer", "");

            // Disposing the client at the end of the using block also disposes the handler it was
            // constructed with, so nothing outlives one call.
            using (var client = CriarHttpClient($"Bearer {accessToken}"))
            {
                var url = $"{RecuperarUrlApi()}/api/usuario/{codigoUsuario}";
                // .Result blocks the calling thread until the response arrives; transport failures
                // and the five-minute timeout surface wrapped in an AggregateException.
                var response = client.GetAsync(url).Result;
                // The body is read before the status check so that it can become the exception
                // message for non-200 responses.
                var content = response.Content.ReadAsStringAsync().Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The payload sits inside the envelope's Content; it is turned back into text
                    // and parsed a second time using JsonConvert.DefaultSettings, so the date
                    // converter set in CriarHttpClient applies.
                    var value = JsonConvert.DeserializeObject<UseHttpBaseMessage>(content);
                    return JsonConvert.DeserializeObject<UsuarioView>(value.Content.ToString());
                }

                switch (response.StatusCode)
                {
                    // A 401 produces a fixed message and discards the server's body.
                    case HttpStatusCode.Unauthorized:
                        throw new Exception("O Token está expirado ou sem permissão.");
                    // Both 500 and every other non-200 status end up throwing an exception whose
                    // message is the raw response body.
                    case HttpStatusCode.InternalServerError:
                        try
                        {
                            throw new Exception(content);
                        }
                        catch (Exception e)
                        {
                            throw new Exception(content);
                        }
                    default:
                        throw new Exception(content);
                }
            }
        }

        public FilialView RecuperarFilial(int codigoEmpresa, int codigoFilial, string accessToken)
        {
            accessToken = accessToken.Replace("Bearer", "");

            // Only this method passes company and branch codes, so only branch requests carry the
            // extra company and branch headers.
            using (var client = CriarHttpClient($"Bearer {accessToken}", codigoFilial, codigoEmpresa))
            {
                var url = $"{RecuperarUrlApi()}/api/filial/{codigoFilial}";
                var response = client.GetAsync(url).Result;
                var content = response.Content.ReadAsStringAsync().Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var value = JsonConvert.DeserializeObject<UseHttpBaseMessage>(content);
                    return JsonConvert.DeserializeObject<FilialView>(value.Content.ToString());
                }

                switch (response.StatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        throw new Exception("O Token está expirado ou sem permissão.");
                    case HttpStatusCode.InternalServerError:
                        try
                        {
                            throw new Exception(content);
                        }
                        catch (Exception e)
                        {
                            throw new Exception(content);
                        }
                    default:
                        throw new Exception(content);
                }
            }
        }

        public EmpresaView RecuperarEmpresa(int codigoEmpresa, string accessToken)
        {
            accessToken = accessToken.Replace("Bearer", "");

            using (var client = CriarHttpClient($"Bearer {accessToken}"))
            {
                // Same request shape as RecuperarUsuario, keyed by the company code in the path.
                var url = $"{RecuperarUrlApi()}/api/empresa/{codigoEmpresa}";
                var response = client.GetAsync(url).Result;
                var content = response.Content.ReadAsStringAsync().Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var value = JsonConvert.DeserializeObject<UseHttpBaseMessage>(content);
                    return JsonConvert.DeserializeObject<EmpresaView>(value.Content.ToString());
                }

                switch (response.StatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        throw new Exception("O Token está expirado ou sem permissão.");
                    case HttpStatusCode.InternalServerError:
                        try
                        {
                            throw new Exception(content);
                        }
                        catch (Exception e)
                        {
                            throw new Exception(content);
                        }
                    default:
                        throw new Exception(content);
                }
            }
        }

        public UsuarioUltimaEmpresaView RecuperarUsuarioUltimaEmpresa(int codigoUsuario, string accessToken)
        {
            accessToken = accessToken.Replace("Bearer", "");
            using (var client = CriarHttpClient($"Bearer {accessToken}"))
            {
                // Looked up by user code, like RecuperarUsuario, but against a different resource
                // path.
                var url = $"{RecuperarUrlApi()}/api/UsuarioUltimaEmpresa/{codigoUsuario}";
                var response = client.GetAsync(url).Result;
                var content = response.Content.ReadAsStringAsync().Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var value = JsonConvert.DeserializeObject<UseHttpBaseMessage>(content);
                    return JsonConvert.DeserializeObject<UsuarioUltimaEmpresaView>(value.Content.ToString());
                }

                switch (response.StatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        throw new Exception("O Token está expirado ou sem permissão.");
                    case HttpStatusCode.InternalServerError:
                        try
                        {
                            throw new Exception(content);
                        }
                        catch (Exception e)
                        {
                            throw new Exception(content);
                        }
                    default:
                        throw new Exception(content);
                }
            }
        }

        public PermissaoGeralView RecuperarPermissoes(int codigoUsuario, string accessToken)
        {
            accessToken = accessToken.Replace("Bearer", "");

            using (var client = CriarHttpClient($"Bearer {accessToken}"))
            {
                // The fixed segment 530 always precedes the user code, e.g. user 7 gives
                // ".../api/Permissao/530/7".
                var url = $"{RecuperarUrlApi()}/api/Permissao/{530}/{codigoUsuario}";
                var response = client.GetAsync(url).Result;
                var content = response.Content.ReadAsStringAsync().Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var value = JsonConvert.DeserializeObject<UseHttpBaseMessage>(content);
                    return JsonConvert.DeserializeObject<PermissaoGeralView>(value.Content.ToString());
                }

                switch (response.StatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        throw new Exception("O Token está expirado ou sem permissão.");
                    case HttpStatusCode.InternalServerError:
                        try
                        {
                            throw new Exception(content);
                        }
                        catch (Exception e)
                        {
                            throw new Exception(content);
                        }
                    default:
                        throw new Exception(content);
                }
            }
        }

        /// <summary>
        /// Builds a client that sends the given Authorization value and optional company and branch
        /// headers; callers own the client and must dispose it.
        /// </summary>
        private static HttpClient CriarHttpClient(string token, int? codigoFilial = null, int? codigoEmpresa = null)
        {
            // GZip and Deflate responses are decompressed by the handler before ReadAsStringAsync
            // sees them.
            var handler = new HttpClientHandler()
            {
                AutomaticDecompression = System.Net.DecompressionMethods.GZip |
                                         System.Net.DecompressionMethods.Deflate
            };

            // Replaces the process-wide JsonConvert defaults on every call, affecting every later
            // JsonConvert call in the process that does not pass its own settings, not just this
            // class.
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings()
            {
                Converters = new List<JsonConverter>()
                {
                    new UseDateTimeConversor()
                }
            };

            var client = new HttpClient(handler);
            {
                // Five minutes; a request still pending after that fails instead of waiting
                // further.
                client.Timeout = new TimeSpan(0, 5, 0);
            }

            client.DefaultRequestHeaders.Add("User-Agent", "Seldavio Portal CS");
            // Sent as given, so its value is whatever the caller formatted, e.g. "Bearer" followed
            // by the stripped token.
            client.DefaultRequestHeaders.Add("Authorization", token);
            // The company header is sent only when a code is supplied, and 0 is still sent because
            // only null is skipped.
            if (codigoEmpresa != null)
            {
                client.DefaultRequestHeaders.Add("UseAuth-Empresa", codigoEmpresa.ToString());
            }

            // The branch header follows the same rule; the header names are written exactly as the
            // server side is expected to read them.
            if (codigoFilial != null)
            {
                client.DefaultRequestHeaders.Add("UseAuthFilial", codigoFilial.ToString());
            }

            // Asks the server for JSON, matching the JsonConvert parsing done by the callers.
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            return client;
        }

        private string RecuperarUrlApi()
        {
            // GetSection never returns null, but its Value is null when the key is absent from
            // configuration.
            var url = _configuration.GetSection("UrlApiSeldavioGeral").Value;
            // A missing or empty key stops the call here, before any request is sent; callers
            // reach this inside their using block, so the client is still disposed.
            if (url == null || string.IsNullOrEmpty(url))
            {
                throw new Exception("Chave [UrlApiSeldavioGeral] não foi encontrada.");
            }

            return url;
        }
    }
}
