/*
 * Holds one invoice row for the mobile history and inherits its identifier from Identificador.
 */
using Seldavio.NetCore.Domain.Base.Entidades;
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class HistoricoFaturasDadosFaturaDTO : Identificador
    {
        /// <summary>
        /// KwhFaturado and FaturaPaga are strings while KwhReal is an int, so callers must handle
        /// the first two as text.
        /// </summary>
        public string KwhFaturado { get; set; }
        public int KwhReal { get; set; }
        public decimal ValorTotal { get; set; }
        public string FaturaPaga { get; set; }
        public DateTime Pagto { get; set; }
        public DateTime Vcto { get; set; }
        public DateTime AnoMesOriginal { get; set; }
        public TipoFaturaMobile TipoFatura { get; set; }
    }
}
