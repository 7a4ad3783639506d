/*
 * Contract that lists the chargeable services.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicItens
    {
        List<RetServicosCobraveis> BuscarServicosCobraveis();

    }
}
