/*
 * Request for the debt-settlement declaration of one UC for one year.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class DeclaracaoQuitacaoDebitosDTO
    {
        public long CodigoUc { get; set; }
        public int Ano { get; set; }
    }
}
