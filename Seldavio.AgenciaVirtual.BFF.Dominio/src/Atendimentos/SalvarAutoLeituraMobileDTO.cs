/*
 * Self-reading input with phone, time, CodigoUc, AnoMes and two readings; LeituraKwh and
 * LeituraKvarh are int here, so fractions cannot be sent.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class SalvarAutoLeituraMobileDTO
    {
        public string Fone { get; set; }
        public DateTime DataHora { get; set; }
        public int LeituraKvarh { get; set; }
        public int LeituraKwh { get; set; }
        public DateTime AnoMes { get; set; }
        public long CodigoUc { get; set; }
    }
}
