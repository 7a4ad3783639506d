/*
 * Sum of open debts together with the number of invoices counted.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public class DadosTotalDebitosDTO
    {
        public decimal TotalDebitos { get; set; }
        public int QtdeFaturas { get; set; }
    }
}
