/*
 * Update payload for an attendance tied to contract printing. It links the attendance to its
 * parent and carries the Classificacao, SubClassificacao and Detalhe triple. The UC, consumer,
 * tipology and CodigoTipoServicoIndger codes are nullable and can be left out.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class AtualizarAtendimentoImpressaoContratoAneelDTO
    {
        public int CodigoAtendimento { get; set; }
        public int CodigoAtendimentoPai { get; set; }
        public long? CodigoUc { get; set; }
        public int Classificacao { get; set; }
        public int SubClassificacao { get; set; }
        public int Detalhe { get; set; }
        public string Descricao { get; set; }
        public string Procedente { get; set; }
        public int? CodigoConsumidor { get; set; }
        public string Requerente { get; set; }
        public string InscricaoRequerente { get; set; }
        public string ServicoSemUc { get; set; }
        public int? CodigoTipologia { get; set; }
        public int? CodigoTipoServicoIndger { get; set; }
    }
}
