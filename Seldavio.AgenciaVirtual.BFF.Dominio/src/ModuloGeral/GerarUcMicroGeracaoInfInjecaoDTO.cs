/*
 * Key made of a UC, a consumer and a month. AnoMes is a full DateTime, so it also carries a day
 * and a time.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class GerarUcMicroGeracaoInfInjecaoDTO
    {
        public long CodigoUc { get; set; }
        public int CodigoConsumidor { get; set; }
        public DateTime AnoMes { get; set; }
    }
}
