/*
 * Contract that lists tariffs by class; the class code is nullable.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicTarifasClasse
    {
        List<RetTarifasClasseDTO> BuscarTodosTarifasClasse(int? codigoClasse);
    }
}
