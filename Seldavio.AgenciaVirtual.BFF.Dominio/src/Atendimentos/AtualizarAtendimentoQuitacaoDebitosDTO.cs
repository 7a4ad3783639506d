/*
 * Update payload for a debt-settlement attendance linked to a parent attendance. Unlike the
 * contract-printing variant, every code here is non-nullable. An omitted UC, consumer,
 * service-type or tipology code therefore arrives as 0 rather than null.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class AtualizarAtendimentoQuitacaoDebitosDTO
    {
        public int CodigoAtendimento { get; set; }
        public int CodigoAtendimentoPai { get; set; }
        public long CodigoUc { get; set; }
        public string Descricao { get; set; }
        public string Procedente { get; set; }
        public int Classificacao { get; set; }
        public int SubClassificacao { get; set; }
        public int CodigoConsumidor { get; set; }
        public string Requerente { get; set; }
        public string InscricaoRequerente { get; set; }
        public string ServicoSemUc { get; set; }
        public int CodigoTipoServico { get; set; }
        public int CodigoTipologia { get; set; }
    }
}
