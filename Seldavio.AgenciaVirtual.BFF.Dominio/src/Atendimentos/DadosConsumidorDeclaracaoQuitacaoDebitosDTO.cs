/*
 * Pairs a long Id with the full Consumidor entity for the debt-settlement declaration.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class DadosConsumidorDeclaracaoQuitacaoDebitosDTO
    {
        public long Id { get; set; }
        public Consumidor Consumidor { get; set; }
    }
}
