/*
 * Fields for updating an attendance and its linked CRM request. The UC, service, source request,
 * request, process, consumer and tipology codes are nullable and may be left empty. The
 * classification triple (Classificacao, SubClassificacao, Detalhe) and Origem are plain ints, so
 * an omitted value arrives as 0.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class AtualizarAtendimentoCrmSolicitacoesDTO
    {
        public int CodigoAtendimento { get; set; }
        public long? CodigoUc { get; set; }
        public int Classificacao { get; set; }
        public int SubClassificacao { get; set; }
        public int Detalhe { get; set; }
        public string GerarServico { get; set; }
        public int? CodigoServico { get; set; }
        public string Descricao { get; set; }
        public string Procedente { get; set; }
        public int? CodigoSolicitacaoOrigem { get; set; }
        public int Origem { get; set; }
        public int? CodigoSolicitacao { get; set; }
        public int? CodigoProcesso { get; set; }
        public int? CodigoConsumidor { get; set; }
        public string Requerente { get; set; }
        public string InscricaoRequerente { get; set; }
        public string FoneRequerente { get; set; }
        public string ServicoSemUc { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an unset date reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public int? CodigoTipologia { get; set; }
    }
}
