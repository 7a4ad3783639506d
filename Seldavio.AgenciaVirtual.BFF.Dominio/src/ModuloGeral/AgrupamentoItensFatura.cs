/*
 * Pairs a name with a decimal amount for a grouped set of invoice items.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
   public class AgrupamentoItensFatura
    {
        public decimal ValorItensAgrupados { get; set; }        
        public string Nome { get; set; }
    }
}
