/*
 * Defines a one-field kWh-billed wrapper and a record for another invoice. The record holds dates,
 * an agent code, a total, a consumer code and a Pix holder that reuses FaturaPix.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class KwhFaturadoDTO
    {
        public int KwhFaturado { get; set; }
    }

    public class OutrasFaturasDTO
    {
        public int Id { get; set; }
        public DateTime DataEmissao { get; set; }
        public DateTime DataPagto { get; set; }
        public DateTime DataVencto { get; set; }
        public int CodigoAgente { get; set; }
        public decimal ValorTotal { get; set; }
        public FaturaPix OutrasFaturasPix { get; set; }
        public int CodigoConsumidor { get; set; }
    }
}
