/*
 * Result of the debt-settlement declaration: a LinkPdf string for the PDF.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetDeclaracaoQuitacaoDebitosDTO
    {
        public string LinkPdf { get; set; }
    }
}
