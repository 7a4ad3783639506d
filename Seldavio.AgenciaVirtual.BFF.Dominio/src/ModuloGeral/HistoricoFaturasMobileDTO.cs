/*
 * Bundles category totals and a kWh average with the invoice rows. Nothing here derives the totals
 * from the rows.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class HistoricoFaturasMobileDTO
    {
        public decimal TotEnergia { get; set; }
        public decimal TotCobTerceiros { get; set; }
        public decimal TotOutrasCob { get; set; }
        public decimal TotOutrasFat { get; set; }
        public decimal MediaKwh { get; set; }
        public List<HistoricoFaturasDadosFaturaDTO> Faturas { get; set; }
    }
}
