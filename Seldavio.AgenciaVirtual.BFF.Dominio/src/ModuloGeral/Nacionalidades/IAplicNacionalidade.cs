/*
 * Contract that lists nationalities from a BuscarNacionalidadeDTO filter.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.Nacionalidades
{
    public interface IAplicNacionalidade
    {
        List<RetNacionalidades> BuscarNacionalidades(BuscarNacionalidadeDTO dto);

    }
}
