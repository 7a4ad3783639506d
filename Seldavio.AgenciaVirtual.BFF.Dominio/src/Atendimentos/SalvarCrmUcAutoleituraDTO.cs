/*
 * Self-reading save input with attendance code, CodigoUc, phone, reading date and decimal readings
 * matching the CrmUcAutoleitura fields, except LeituraKvarh and AnoMes, which it lacks.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class SalvarCrmUcAutoleituraDTO
    {
        public int CodigoAtendimento { get; set; }
        public long CodigoUc { get; set; }
        public string Fone { get; set; }
        /// <summary>
        /// The decimal readings default to 0 when omitted, so an absent value and a zero reading
        /// look the same.
        /// </summary>
        public decimal LeituraKwh { get; set; }
        public decimal LeituraKwhNp { get; set; }
        public decimal LeituraKwhInt { get; set; }
        public decimal LeituraKwhFp { get; set; }
        public decimal LeituraKwhIrrig { get; set; }
        public decimal LeituraGeracaoC1 { get; set; }
        public decimal LeituraGeracaoC2 { get; set; }
        public decimal LeituraGeracaoC3 { get; set; }
        public decimal LeituraGeracaoC4 { get; set; }
        public DateTime DataLeitura { get; set; }
    }
}
