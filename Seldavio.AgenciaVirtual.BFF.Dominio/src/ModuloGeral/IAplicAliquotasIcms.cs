/*
 * Contract that returns the full list of ICMS rates as DTOs.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicAliquotasIcms
    {
        List<RetAliquotasDTO> BuscarTodasAliquotasIcms();
    }
}
