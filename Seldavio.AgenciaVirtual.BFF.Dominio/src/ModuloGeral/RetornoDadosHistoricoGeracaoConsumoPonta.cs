/*
 * Named List subclass of history rows that adds no members of its own.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetornoDadosHistoricoGeracaoConsumoPonta : List<RetornoDadosHistoricoGeracaoConsumo>
    {

    }
}
