/*
 * Contract that returns PIS/COFINS rates, with an optional nullable count argument.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicAliquotasPisCofins
    {
        List<RetAliquotasPisCofinsDTO> BuscarAliquotasPisCofins(int? quant);
    }
}
