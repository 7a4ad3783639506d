/*
 * Describes an open invoice for mobile clients. Its nested Pix holder stays null until a caller
 * assigns it.
 */
using System;
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class FaturaAbertaMobileDTO
    {
        public int Id { get; set; }
        public decimal ValorTotal { get; set; }
        public DateTime Vcto { get; set; }
        public int CodigoConsumidor { get; set; }        
        public DateTime AnoMesOriginal { get; set; }
        public TipoFaturaMobile TipoFatura { get; set; }
        /// <summary>
        /// UsaPix is a plain string, and nothing here restricts its values or ties it to FaturaPix
        /// being set.
        /// </summary>
        public string UsaPix { get; set; }
        public FaturaPix FaturaPix { get; set; }
        public DateTime Pagto { get; set; }
    }
    
    public class FaturaPix
    {
        public string CodigoPix { get; set; }
    }
}
