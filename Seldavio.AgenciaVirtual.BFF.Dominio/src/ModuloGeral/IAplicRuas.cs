/*
 * Contract that lists streets from a CarregarInformacoesRuas input.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicRuas
    {
        List<RetRuasDTO> BuscarRuas(CarregarInformacoesRuas dto);
    }
}
