/*
 * Input for an irregularity report that, unlike GerarDenunciaIrregularidadeDTO, also carries a
 * parent attendance code, CodigoUc, Email and Cep but no Inscricao; the rest is requester, phone,
 * location and description data.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class GerarDenunciaIrregularidadePosLoginDTO
    {
        public int CodigoAtendimentoPai { get; set; }
        public long CodigoUc { get; set; }

        public string Requerente { get; set; }
        public string Email { get; set; }
        public string Celular { get; set; }
        public string Fone { get; set; }
        public int CodigoMunicipio { get; set; }
        public int CodigoBairro { get; set; }
        public string Cep { get; set; }
        public string Endereco { get; set; }
        public string Descricao { get; set; }
    }
}
