/*
 * Contract that lists due-date days from a CarregarInformacoesDiasVenc input.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicDiasVenc
    {
        List<RetDiasVencDTO> BuscarDiasVencimento(CarregarInformacoesDiasVenc dto);
    }
}
