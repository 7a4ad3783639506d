/*
 * Pairs a list of printable open invoices with the unit's last paid invoice, both in the same
 * printable shape.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class FaturasEmAbertoDTO
    {
        public List<ListaFaturasImpressaoDTO> ListaFaturasImpressaoDTO { get; set; }
        public ListaFaturasImpressaoDTO UltimaFaturaPagaUc { get; set; }
    }
}
