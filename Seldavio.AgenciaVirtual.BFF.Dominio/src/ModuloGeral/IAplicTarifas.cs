/*
 * Contract that returns every tariff as a TarifasDTO list.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicTarifas
    {
         List<TarifasDTO> BuscarTodosTarifas();
    }
}
