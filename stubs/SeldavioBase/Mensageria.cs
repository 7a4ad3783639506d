// Replacement of the maker's unpublished client library Seldavio.Mensageria.Integracao: only the members that the project calls.
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Seldavio.Mensageria.Integracao.DTOs;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.Mensageria.Integracao
{
    /// <summary>
    /// Client of the messaging server at the given base URL.
    /// </summary>
    public class MensageriaClient
    {
        private readonly string _url;

        public MensageriaClient(string url)
        {
            _url = url;
        }

        /// <summary>
        /// The sender accounts that the token's user may send from.
        /// </summary>
        public List<ContaEmailDTO> RecuperarContasEmailsUsuario(string token)
        {
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", "Bearer " + token);
                var content = client.GetStringAsync(_url.TrimEnd('/') + "/ContaEmail/RecuperarContasEmailsUsuario").Result;
                return JsonConvert.DeserializeObject<UseHttpResponse<List<ContaEmailDTO>>>(content).Content;
            }
        }
    }
}

namespace Seldavio.Mensageria.Integracao.DTOs
{
    public class ContaEmailDTO
    {
        public int Id { get; set; }
        public string Email { get; set; }
        public string Nome { get; set; }
    }

    public class EnviarEmailDTO
    {
        public int? CodigoContaEmailRemetente { get; set; }
        public string EmailRemetente { get; set; }
        public string NomeRemetente { get; set; }
        public int CodigoSistema { get; set; }
    }
}
