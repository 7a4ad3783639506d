/*
 * Holds UC codes as ints. The list starts null rather than empty.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RecuperarAvUcDTO
    {
        public List<int> ListaCodigoUc { get; set; }
    }
}
