/*
 * Paging and query parameters from QueryParamsAv, plus the consumer whose documents are listed.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class ListarDocumentosConsumidorDTO : QueryParamsAv
    {
        public int CodigoConsumidor { get; set; }
    }
}
