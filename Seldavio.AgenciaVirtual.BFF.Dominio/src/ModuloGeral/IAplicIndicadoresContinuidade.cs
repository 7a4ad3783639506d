/*
 * Contract that looks up continuity indicators: it takes one request DTO and returns one result
 * DTO.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.IndicadoresContinuidade;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicIndicadoresContinuidade
    {
        BuscarIndicadoresContinuidadeRetDTO BuscarIndicadoresContinuidade(BuscarIndicadoresContinuidadeDTO dto);

    }
}
