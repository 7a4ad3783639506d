/*
 * Contract for looking up neighbourhoods as RetBairros lists in three ways.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicBairros
    {
        /// <summary>
        /// The three overloads take query parameters, a municipality code, or nothing at all.
        /// </summary>
        List<RetBairros> BuscarBairros(QueryParamsAv queryParams);

        List<RetBairros> BuscarBairrosPorMunicipio(int codigoMunicipio);

        List<RetBairros> BuscarBairros();
    }
}
