/*
 * Print-validation request for one UC's debt-settlement declaration in one year.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class ValidaImpressaoDeclaracaoQuitacaoDebitosDTO
    {
        public long CodigoUc { get; set; }
        public int Ano { get; set; }
    }
}
