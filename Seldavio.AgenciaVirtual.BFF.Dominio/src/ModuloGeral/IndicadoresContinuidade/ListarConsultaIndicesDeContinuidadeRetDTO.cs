/*
 * Response for a continuity-index listing. It holds a date range, several int codes, four lookup
 * members typed as Object, and two result lists that the constructor creates empty. Its row types
 * carry the same data as those in BuscarIndicadoresContinuidadeRetDTO, but the targets are named
 * with a Meta suffix (DicMeta rather than MetaDic). Mapping between the two types therefore needs
 * explicit member pairing.
 */
using System;
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.IndicadoresContinuidade
{
    public class ListarConsultaIndicesDeContinuidadeRetDTO
    {
        public ListarConsultaIndicesDeContinuidadeRetDTO()
        {
            ListarConsultaIndicesDeContinuidadeDicFicDmicRetDTO = new List<ListarConsultaIndicesDeContinuidadeDicFicDmicRetDTO>();
            ListarConsultaIndicesDeContinuidadeDicriRetDTO = new List<ListarConsultaIndicesDeContinuidadeDicriRetDTO>();
        }
        public DateTime AnoMesInicial { get; set; }
        public DateTime AnoMesFinal { get; set; }
        /// <summary>
        /// Spelled CodigUc and typed int, while the other types hold CodigoUc as a long, so values
        /// above int.MaxValue do not fit here.
        /// </summary>
        public int CodigUc { get; set; }
        public int CodigoConsumidor { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; }
        public int CodigoRota { get; set; }
        public int SequenciaLeitura { get; set; }
        /// <summary>
        /// These four are typed Object, so a serializer writes whatever runtime object is assigned,
        /// and readers must cast to use them.
        /// </summary>
        public Object Regiao { get; set; }
        public Object Bairros { get; set; }
        public Object Rota { get; set; }
        public Object Consumidor { get; set; }


        /// <summary>
        /// Each list property has the same name as its element type.
        /// </summary>
        public List<ListarConsultaIndicesDeContinuidadeDicFicDmicRetDTO> ListarConsultaIndicesDeContinuidadeDicFicDmicRetDTO { get; set; }
        public List<ListarConsultaIndicesDeContinuidadeDicriRetDTO> ListarConsultaIndicesDeContinuidadeDicriRetDTO { get; set; }

    }
    /// <summary>
    /// Same values as IndicadoresContinuidadeDicFicDemicDTO, in a different member order and with
    /// the targets renamed.
    /// </summary>
    public class ListarConsultaIndicesDeContinuidadeDicFicDmicRetDTO
    {
        public EnumIndicesContinuidadePeriodo Periodo { get; set; }
        public DateTime AnoMes { get; set; }
        public decimal Dic { get; set; }
        public decimal Fic { get; set; }
        public decimal Dmic { get; set; }
        public decimal DicMeta { get; set; }
        public decimal FicMeta { get; set; }
        public decimal DmicMeta { get; set; }
        public string Perimetro { get; set; }
        public decimal Dec { get; set; }
        public decimal Fec { get; set; }
        public decimal Eusd { get; set; }
    }

    /// <summary>
    /// Counterpart of IndicadoresContinuidadeDicriDTO with MetaDicri renamed to DicriMeta.
    /// </summary>
    public class ListarConsultaIndicesDeContinuidadeDicriRetDTO
    {
        public DateTime AnoMes { get; set; }
        public DateTime DataQueda { get; set; }
        public decimal Dicri { get; set; }
        public decimal DicriMeta { get; set; }
        public decimal ValorDicri { get; set; }
        public string Perimetro { get; set; }
    }

}
