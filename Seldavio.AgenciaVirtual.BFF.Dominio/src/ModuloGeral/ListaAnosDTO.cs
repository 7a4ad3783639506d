/*
 * Wraps a list of years as ints. The list is null until assigned.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class ListaAnosDTO
    {
        public List<int> Anos { get; set; }
    }
}
