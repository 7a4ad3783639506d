/*
 * Public-lighting request under a parent attendance. It holds an optional UC, requester contacts,
 * municipality and neighbourhood codes, postal code, address and description.
 * RetDadosSalvarIluminacaoPublicaDTO returns this location with names beside the codes.
 */
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class SalvarIluminacaoPublicaDTO
    {
        public int CodigoAtendimentoPai { get; set; }
        public long? CodigoUc { get; set; }
        public string Requerente { get; set; }
        public string Email { get; set; }
        public string Celular { get; set; }
        public string Fone { get; set; }
        public int CodigoMunicipio { get; set; }
        public string Cep { get; set; }
        public int CodigoBairro { get; set; }
        public string Endereco { get; set; }
        public string Descricao { get; set; }
    }
}
