/*
 * Result of document issuing: a LinkPdf string for the PDF.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetEmissaoDocumentosDTO
    {
        public string LinkPdf { get; set; }
    }
}
