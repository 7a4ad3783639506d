/*
 * Contract that returns every municipality as a Regiao list.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicRegiao
    {
        List<Regiao> BuscarTodosMunicipios();

    }

}
