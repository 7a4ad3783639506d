/*
 * Contract that lists equipment; both the equipment code and the group code are nullable filters.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicEquipamentos
    {
        List<RetEquipamentosDTO> BuscarEquipamentos(int? codigoEquipamento, int? codigoGrupoEquipamento);

    }
}
