/*
 * Query by UC code over a month range. Both bounds are full DateTime values.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.IndicadoresContinuidade
{
    public class BuscarIndicadoresContinuidadeE2ComDTO
    {
        public long CodigoUc { get; set; }
        public DateTime AnoMesInicial { get; set; }
        public DateTime AnoMesFinal { get; set; }
    }
}
