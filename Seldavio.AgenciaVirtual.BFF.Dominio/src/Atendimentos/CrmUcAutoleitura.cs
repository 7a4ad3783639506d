/*
 * Record of a self-reading for a CodigoUc: decimal LeituraKwh and LeituraKvarh values, LeituraKwh
 * variants (Np, Int, Fp, Irrig), four LeituraGeracao channels, the reading date, AnoMes, entry
 * time, status, analyst, phone and optional link codes.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CrmUcAutoleitura
    {
        public int Id { get; set; }
        public string UsuarioAnalise { get; set; }
        public string Fone { get; set; }
        public EnumStatusAtendWeb Status { get; set; }
        public int? CodigoAtendimento { get; set; }
        public decimal LeituraKvarh { get; set; }
        public decimal LeituraKwh { get; set; }
        /// <summary>
        /// A full DateTime, so its day and time parts hold whatever the writer sets.
        /// </summary>
        public DateTime AnoMes { get; set; }
        public long CodigoUc { get; set; }
        public int? CodigoAtendWeb { get; set; }
        public int? CodigoLogin { get; set; }
        public DateTime DataHora { get; set; }
        /// <summary>
        /// Separate from DataHora and AnoMes; the three can hold different values.
        /// </summary>
        public DateTime DataLeitura { get; set; }
        /// <summary>
        /// Decimal here, while SalvarAutoLeituraMobileDTO uses int for LeituraKwh and LeituraKvarh;
        /// int converts to decimal implicitly.
        /// </summary>
        public decimal LeituraKwhNp { get; set; }
        public decimal LeituraKwhInt { get; set; }
        public decimal LeituraKwhFp { get; set; }
        public decimal LeituraKwhIrrig { get; set; }
        public decimal LeituraGeracaoC1 { get; set; }
        public decimal LeituraGeracaoC2 { get; set; }
        public decimal LeituraGeracaoC3 { get; set; }
        public decimal LeituraGeracaoC4 { get; set; }
        public string Inscricao { get; set; }
    }
}
