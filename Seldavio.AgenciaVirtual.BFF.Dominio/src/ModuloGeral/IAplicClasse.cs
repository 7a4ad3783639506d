/*
 * Contract that returns every class as a list of RetClasseDTO.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicClasse
    {
        List<RetClasseDTO> BuscarTodosClasse();

    }
}
