/*
 * Due-day change request with the same fields as GerarCrmTrocaDiaVctoDTO, with
 * CodigoAtendimentoPai in place of CodigoAtendimento.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class TrocarDiaVctoDTO
    {
        public int CodigoAtendimentoPai { get; set; }
        public int CodigoDiaVencto { get; set; }
        public long CodigoUc { get; set; }
        public string Fone { get; set; }
        public int CodigoDiaVenctoAnt { get; set; }
    }
}
