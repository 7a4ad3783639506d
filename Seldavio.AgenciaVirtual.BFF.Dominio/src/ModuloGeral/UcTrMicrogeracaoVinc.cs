/*
 * Holds one linked-unit entry for UcTrMicrogeracao with its Modalidade, percentage, Sefaz date and
 * consumer link. CodigoUcVinc is a non-nullable long here, unlike long? in UcMicrogeracaoVinc and
 * int? in UcMicroVinc.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class UcTrMicrogeracaoVinc
    {
        public DateTime DataValidadeSefaz { get; set; }
        public DateTime DataHora { get; set; }
        public string Usuario { get; set; }
        public EnumModalidadeMicroGeracao Modalidade { get; set; }
        public decimal PercentualFatMicroger { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// CodigoConsumidor and the Consumidor object are set independently; nothing keeps them in
        /// step.
        /// </summary>
        public int CodigoConsumidor { get; set; }
        public string CodigoUcExterna { get; set; }
        public long CodigoUcVinc { get; set; }
        public int CodigoSeqTroca { get; set; }
        public EnumTipoUcVinculada TipoUcVinculada { get; set; }
        public Consumidor Consumidor { get; set; }
        public Uc Uc { get; set; }
    }
}
