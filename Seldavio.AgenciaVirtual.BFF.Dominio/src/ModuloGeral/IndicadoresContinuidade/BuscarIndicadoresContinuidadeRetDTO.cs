/*
 * Result container holding two lists of continuity-indicator rows, one list per row type. The
 * constructor creates both lists empty, so callers can add rows or serialize the object without
 * null checks.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.IndicadoresContinuidade
{
    public class BuscarIndicadoresContinuidadeRetDTO
    {
        public BuscarIndicadoresContinuidadeRetDTO()
        {
            ListaIndicadoresContinuidadeDicFicDemic = new List<IndicadoresContinuidadeDicFicDemicDTO>();
            ListaIndicadoresContinuidadeDicri = new List<IndicadoresContinuidadeDicriDTO>();
        }

        public List<IndicadoresContinuidadeDicFicDemicDTO> ListaIndicadoresContinuidadeDicFicDemic { get; set; }
        public List<IndicadoresContinuidadeDicriDTO> ListaIndicadoresContinuidadeDicri { get; set; }
    }

    /// <summary>
    /// One row per AnoMes and Periodo, holding measured values next to their Meta targets. Every
    /// decimal defaults to 0 when it is not set.
    /// </summary>
    public class IndicadoresContinuidadeDicFicDemicDTO
    {
        public EnumIndicesContinuidadePeriodo Periodo { get; set; }
        public System.DateTime AnoMes { get; set; }
        public decimal Eusd { get; set; }
        public decimal Dec { get; set; }
        public decimal Fec { get; set; }
        public decimal MetaDic { get; set; }
        public decimal MetaFic { get; set; }
        public decimal MetaDmic { get; set; }
        public decimal Dic { get; set; }
        public decimal Fic { get; set; }
        public decimal Dmic { get; set; }
        public string Perimetro { get; set; }
    }

    /// <summary>
    /// Row that carries its own DataQueda date apart from AnoMes, with a Meta value beside the
    /// measured Dicri and ValorDicri.
    /// </summary>
    public class IndicadoresContinuidadeDicriDTO
    {
        public System.DateTime AnoMes { get; set; }
        public System.DateTime DataQueda { get; set; }
        public decimal MetaDicri { get; set; }
        public decimal Dicri { get; set; }
        public decimal ValorDicri { get; set; }
        public string Perimetro { get; set; }
    }
}
