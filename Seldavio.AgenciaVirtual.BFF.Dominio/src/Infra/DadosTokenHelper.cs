/*
 * Dados decodes the bearer token from the current request's Authorization header with ReadJwtToken
 * and keeps one value per claim type. The Recuperar methods look claims up by name through Valor,
 * with Numero turning text into ints and ListaUc read as a JSON array of longs.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace Seldavio.AgenciaVirtual.BFF.Infra
{
    /// <summary>
    /// Reads the claims that TokenService wrote into the bearer token of the current request.
    /// Without a token every value is empty or zero.
    /// </summary>
    public class DadosTokenHelper
    {
        private readonly Dictionary<string, string> _claims;

        private DadosTokenHelper(Dictionary<string, string> claims)
        {
            _claims = claims;
        }

        public static DadosTokenHelper Dados()
        {
            // HttpContextAccessor reads the context of the current async flow, so a fresh instance
            // works; outside a request the chain yields null.
            var autorizacao = new HttpContextAccessor().HttpContext?.Request.Headers["Authorization"].ToString();
            // "Bearer abc" gives "abc", while "Bearer" alone gives an empty token and an empty
            // dictionary.
            var token = autorizacao?.Replace("Bearer", "").Trim();
            if (string.IsNullOrEmpty(token))
                return new DadosTokenHelper(new Dictionary<string, string>());

            // ToDictionary throws on a repeated key, so GroupBy keeps only the first claim of each
            // type; a malformed token makes ReadJwtToken throw.
            return new DadosTokenHelper(new JwtSecurityTokenHandler().ReadJwtToken(token).Claims
                .GroupBy(x => x.Type).ToDictionary(x => x.Key, x => x.First().Value));
        }

        public Guid RecuperarId()
        {
            return Guid.TryParse(Valor("nameid"), out var id) ? id : Guid.Empty;
        }

        public int RecuperarOrigem()
        {
            return Numero("Origem");
        }

        public int RecuperarProtocoloPai()
        {
            return Numero("Protocolo");
        }

        public int RecuperarProtocoloChatBot()
        {
            return Numero("ProtocoloChatBot");
        }

        /// <summary>
        /// Tax number of a chatbot token; a portal token doesn't carry it.
        /// </summary>
        public string RecuperarInscricao()
        {
            return Valor("Inscricao");
        }

        public List<long> RecuperarUCs()
        {
            var lista = Valor("ListaUc");
            return string.IsNullOrEmpty(lista) ? new List<long>() : JsonConvert.DeserializeObject<List<long>>(lista);
        }

        private int Numero(string claim)
        {
            // Missing, non-numeric or out-of-int-range text gives 0, e.g. "42" gives 42 and "4x"
            // gives 0.
            return int.TryParse(Valor(claim), out var numero) ? numero : 0;
        }

        private string Valor(string claim)
        {
            // Lookups use the default comparer and are case-sensitive, so "origem" would not find
            // "Origem".
            return _claims.TryGetValue(claim, out var valor) ? valor : null;
        }
    }
}
