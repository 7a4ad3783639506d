namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// DadosSimularFaturamento loads input data for a unit; SimularFaturamento runs the simulation
    /// from the DTO.
    /// </summary>
    public interface IAplicSimulacaoFaturamento
    {
        RetDadosSimularFaturamentoDTO DadosSimularFaturamento(long codigoUc);

        /// <summary>
        /// Método para simular a fatura e recuperar os valores da simulação.
        /// </summary>
        RetSimularFaturamentoDTO SimularFaturamento(SimularFaturamentoDTO dto);
    }
}
