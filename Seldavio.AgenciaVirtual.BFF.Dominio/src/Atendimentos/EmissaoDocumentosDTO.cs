/*
 * Document-issuing request: the Tipo enum selects the document, for the given UC code and Id.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class EmissaoDocumentosDTO
    {
        public EnumTipoDocImpressaoDoc Tipo { get; set; }
        public long CodigoUc { get; set; }
        public int Id { get; set; }
    }
}
