/*
 * Data shapes returned by the mobile dashboard. DashBoardUcLogadaMobileDTO is filled by
 * AplicUcMobile.RecuperarDashBoardUcLogada, with DesligProgramadoUcDTO and UltimaFaturaUcDTO as
 * its nested parts. NotificacoesPush is the item type of the notifications response, and the
 * dashboard keeps only the count of those items.
 */
using System;
using System.Collections.Generic;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.UcsMobiles
{
    public class DashBoardUcLogadaMobileDTO
    {
        public bool UcPossuiFaltaEnergia { get; set; }
        public int QtdeDebitosUc { get; set; }
        public List<DesligProgramadoUcDTO> DesligProgramado { get; set; }
        public UltimaFaturaUcDTO UltimaFatura { get; set; }
        public decimal LeituraAtualKwh { get; set; }
        public bool PossuiAutoLeitura { get; set; }
        /// <summary>
        /// This is set to 1900-01-01 when the last-invoice lookup fails.
        /// </summary>
        public DateTime ProximaLeitura { get; set; }
        public int BandeiraAtual { get; set; }
        /// <summary>
        /// Counts the notifications the backend returned for the unit; the dashboard applies no
        /// status filter.
        /// </summary>
        public int QtdeNotificacoes { get; set; }
        /// <summary>
        /// Caso esteja sendo feito o refaturamento mobile usa esse codigo de fatura
        /// </summary>
        public int CodigoFaturaLeituraAtual { get; set; }
        /// <summary>
        /// Caso a uc possua controle reativo retorna true, para ativar o cálculo reativo
        /// </summary>
        public bool UcPossuiLeituraReativa { get; set; }
    }

    public class DesligProgramadoUcDTO
    {
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
    }

    public class UltimaFaturaUcDTO
    {
        public DateTime Vcto { get; set; }
        public decimal Valor { get; set; }
        /// <summary>
        /// This is also true in the fallback built when the last invoice cannot be read.
        /// </summary>
        public bool Pago { get; set; }
        public int CodigoFatura { get; set; }
    }
    public class NotificacoesPush : Identificador
    {
        public string Texto { get; set; }
        public NotificacoesPushStatus Status { get; set; }
        public long CodigoUc { get; set; }
        public SistemaOperacionalUcPush SistemaOperacional { get; set; }
        public string Token { get; set; }
        public NotificacoesPushOrigem Origem { get; set; }
        public string DescricaoOrigem { get; set; }
        public string Dispositivo { get; set; }
    }
}
