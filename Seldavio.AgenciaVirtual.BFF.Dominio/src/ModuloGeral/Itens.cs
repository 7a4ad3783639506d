/*
 * Describes one item with id, name, an EnumFormaValor, four TaxaTarFiscal decimals, a fixed value
 * and an EnumSimNao flag; the using static directive brings the nested types of EnumeradoresHelper
 * into scope.
 */
using static Seldavio.AgenciaVirtual.BFF.Dominio.Infra.EnumeradoresHelper;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class Itens
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public EnumFormaValor FormaValor { get; set; }
        public decimal TaxaTarFiscalA { get; set; }
        public decimal TaxaTarFiscalBt { get; set; }
        public decimal TaxaTarFiscalBb { get; set; }
        public decimal TaxaTarFiscalBm { get; set; }
        public decimal ValorFixo { get; set; }
        public EnumSimNao ApresentaAv { get; set; }
    }
}
