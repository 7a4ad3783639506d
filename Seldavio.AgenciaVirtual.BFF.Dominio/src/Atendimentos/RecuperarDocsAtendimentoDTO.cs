/*
 * Paging and query parameters from QueryParamsAv, plus the attendance whose documents are fetched.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RecuperarDocsAtendimentoDTO : QueryParamsAv
    {
        public int CodigoAtendimento { get; set; }
    }
}
