/*
 * Plain data carrier with only auto-properties and no checks. Every int defaults to 0 and every
 * string to null until set. CodigoUc is a long while the other codes are int.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class AtualizarAtendimentoTarifasFaturaFaturamentoCobrancaDTO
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
        public int Detalhe { get; set; }
        public int CodigoTipologia { get; set; }
    }
}
