/*
 * Contract that lists every service type.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicTipoServico
    {
        List<RetTipoServicoDTO> BuscarTodosTipoServico();

    }
}
