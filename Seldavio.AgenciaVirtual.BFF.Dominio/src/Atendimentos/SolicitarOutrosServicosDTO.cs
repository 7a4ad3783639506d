/*
 * Request for other services under a parent attendance, with an optional UC, requester contacts,
 * address by municipality and neighbourhood codes, and a free-text description.
 * RetDadosSolicitarOutrosServicosDTO holds the matching contact and address fields.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class SolicitarOutrosServicosDTO
    {
        public int CodigoAtendimentoPai { get; set; }
        public long? CodigoUc { get; set; }
        public string Requerente { get; set; }
        public int CodigoMunicipio { get; set; }
        public int CodigoBairro { get; set; }
        public string Cep { get; set; }
        public string Endereco { get; set; }
        public string Email { get; set; }
        public string Fone { get; set; }
        public string Celular { get; set; }
        public string Descricao { get; set; }
    }
}
