/*
 * Input for an irregularity report with no attendance or CodigoUc link, carrying requester name,
 * phones, municipality and district codes, address, description and Inscricao.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class GerarDenunciaIrregularidadeDTO
    {
        public string Requerente { get; set; }
        public string Celular { get; set; }
        public string Fone { get; set; }
        public int CodigoMunicipio { get; set; }
        public int CodigoBairro { get; set; }
        public string Endereco { get; set; }
        public string Descricao { get; set; }
        public string Inscricao { get; set; }
    }


}
