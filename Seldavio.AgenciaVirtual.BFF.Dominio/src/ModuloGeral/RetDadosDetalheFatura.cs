/*
 * Returns invoice detail: dates, group, modality, flags held as strings, consumption and
 * constants, plus one nested object for each reading set.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetDadosDetalheFatura
    {
        public DateTime DataApresentacao { get; set; }
        public string Grupo { get; set; }
        public int Modalidade { get; set; }
        public int EnergiaIrrigacao { get; set; }
        public string LeituraSazonal { get; set; }
        public DateTime DataProximaLeitura { get; set; }
        public DateTime DataLeituraAnterior { get; set; }
        public DateTime DataLeitura { get; set; }
        public string MicroGeracao { get; set; }
        /// <summary>
        /// ConsumoFaturado is an int, while ConsumoDiario and ConstanteKwh are decimal.
        /// </summary>
        public int ConsumoFaturado { get; set; }
        public decimal ConsumoDiario { get; set; }
        public decimal ConstanteKwh { get; set; }
        public int DiasConsumo { get; set; }
        /// <summary>
        /// The six reading sets are separate references, each null until assigned, so callers must
        /// check which ones were filled before reading them.
        /// </summary>
        public LeiturasConsumoBtConvencional LeiturasConsumoBtConvencional { get; set; }
        public LeiturasConsumoBtBranca LeiturasConsumoBtBranca { get; set; }
        public LeiturasConsumoIrrigante LeiturasConsumoIrrigante { get; set; }
        public LeiturasInjecao LeiturasInjecao { get; set; }
        public LeiturasConsumoAtVerde LeiturasConsumoAtVerde { get; set; }
        public LeiturasConsumoAtAzul LeiturasConsumoAtAzul { get; set; }
    }
}
