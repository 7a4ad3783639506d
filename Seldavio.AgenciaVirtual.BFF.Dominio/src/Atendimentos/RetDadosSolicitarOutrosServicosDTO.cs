/*
 * Data returned for the other-services request. It matches the contact and address fields of
 * SolicitarOutrosServicosDTO, with municipality and neighbourhood as codes, and adds Complemento.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetDadosSolicitarOutrosServicosDTO
    {
        public string Requerente { get; set; }
        public int CodigoMunicipio { get; set; }
        public int CodigoBairro { get; set; }
        public string Cep { get; set; }
        public string Endereco { get; set; }
        public string Complemento { get; set; }
        public string Email { get; set; }
        public string Fone { get; set; }
        public string Celular { get; set; }
    }
}
