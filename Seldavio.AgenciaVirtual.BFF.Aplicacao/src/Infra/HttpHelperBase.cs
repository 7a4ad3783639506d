/*
 * Base for the back-office clients. Derived helpers choose their settings key through MontaUrl.
 * The Post, Get and Delete methods build a request message and hand it to Enviar. Enviar forwards
 * the caller's Authorization header and the optional company and branch headers, sends with a new
 * HttpClient that waits up to five minutes, and deserializes the answer.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra
{
    /// <summary>
    /// Calls a back-office API with the bearer token of the current request. Each call completes
    /// before it returns; a status other than success throws with the body of the answer.
    /// </summary>
    public abstract class HttpHelperBase
    {
        private readonly IHttpContextAccessor _context;
        /// <summary>
        /// Null means the matching header is left out.
        /// </summary>
        private readonly int? _codigoEmpresa;
        private readonly int? _codigoFilial;
        protected readonly IConfiguration _configuration;

        protected HttpHelperBase(IHttpContextAccessor context, IConfiguration configuration, int? codigoEmpresa, int? codigoFilial)
        {
            _context = context;
            _configuration = configuration;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
        }

        /// <summary>
        /// Base URL of the API in the given setting followed by controller/action.
        /// </summary>
        protected string MontaUrl(string chave, string controller, string action)
        {
            var url = _configuration.GetSection(chave).Value;
            if (string.IsNullOrEmpty(url))
            {
                throw new Exception($"Chave [{chave}] não foi encontrada.");
            }

            // A trailing "/" on the configured base is trimmed, so a base ending in "/" does not
            // produce "//" before the controller.
            return url.TrimEnd('/') + "/" + controller + "/" + action;
        }

        /// <summary>
        /// Despite the name, this blocks until the answer arrives and returns the deserialized
        /// value.
        /// </summary>
        public TResposta PostAsync<TResposta, TCorpo>(string url, TCorpo corpo)
        {
            var conteudo = new StringContent(JsonConvert.SerializeObject(corpo), Encoding.UTF8, "application/json");
            return Enviar<TResposta>(new HttpRequestMessage(HttpMethod.Post, url) { Content = conteudo });
        }

        public T GetAsync<T>(string url)
        {
            return Enviar<T>(new HttpRequestMessage(HttpMethod.Get, url));
        }

        public void DeleteAsync(string url)
        {
            // The answer body is deserialized and thrown away; only a failing status has an
            // effect.
            Enviar<object>(new HttpRequestMessage(HttpMethod.Delete, url));
        }

        public byte[] ConvertIFormFileToByteArray(IFormFile arquivo)
        {
            using (var memoria = new MemoryStream())
            {
                arquivo.CopyTo(memoria);
                return memoria.ToArray();
            }
        }

        private T Enviar<T>(HttpRequestMessage requisicao)
        {
            using (var client = new HttpClient { Timeout = new TimeSpan(0, 5, 0) })
            {
                // Outside a request there is no HttpContext, so no Authorization header is sent.
                var autorizacao = _context?.HttpContext?.Request.Headers["Authorization"].ToString();
                if (!string.IsNullOrEmpty(autorizacao))
                {
                    // Added without validation so that the header value is forwarded exactly as
                    // received.
                    requisicao.Headers.TryAddWithoutValidation("Authorization", autorizacao);
                }

                if (_codigoEmpresa != null)
                {
                    // Sent only when the helper was built with the codes.
                    requisicao.Headers.Add("UseAuth-Empresa", _codigoEmpresa.ToString());
                }

                if (_codigoFilial != null)
                {
                    requisicao.Headers.Add("UseAuthFilial", _codigoFilial.ToString());
                }

                requisicao.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                // Blocking on .Result wraps network failures in AggregateException, which the POST
                // route unwraps.
                var response = client.SendAsync(requisicao).Result;
                var content = response.Content.ReadAsStringAsync().Result;
                if (response.IsSuccessStatusCode)
                {
                    // An empty success body deserializes to the type's default value.
                    return JsonConvert.DeserializeObject<T>(content);
                }

                // A 401 is replaced with a fixed message; any other failure throws with the raw
                // answer body, which the POST route returns as the text of a 400.
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new Exception("O Token está expirado ou sem permissão.");
                }

                throw new Exception(content);
            }
        }
    }
}
