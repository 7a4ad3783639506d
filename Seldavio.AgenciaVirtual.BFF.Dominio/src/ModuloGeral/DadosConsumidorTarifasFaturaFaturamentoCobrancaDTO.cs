/*
 * Pairs a long Id with a Consumidor that starts null.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class DadosConsumidorTarifasFaturaFaturamentoCobrancaDTO
    {
        public long Id { get; set; }
        public Consumidor Consumidor { get; set; }
    }
}
