namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// Micro-generation data, charts, exchange and informational requests, all keyed by unit code
    /// except the save methods.
    /// </summary>
    public interface IAplicUcMicrogeracao
    {
        /// <summary>
        /// Método para trazer dados do Uc e de consumo
        /// </summary>
        /// <param name="codigoUc"></param>
        /// <returns></returns>
        DadosUcMicrogeracaoDTO BuscarDadosUcMicrogeracao(long codigoUc);

        /// <summary>
        /// Método para trazer dados para o gráfico de micro geração e geração e consumo
        /// </summary>
        /// <param name="codigoUc"></param>
        /// <returns></returns>
        RetornoDadosHistoricoGeracaoCanais BuscaDadosHistoricoGeracao(long codigoUc);

        /// <summary>
        /// Recupera os dados para preencher a tela e fazer a troca de microgeração.
        /// </summary>
        DadosRecuperarNovoUcTrMicrogerecaoDTO RecuperarNovaTrocaMicrogeracao(long codigoUc);

        /// <summary>
        /// Realiza a troca de microgeração
        /// </summary>
        void SalvarTrocaMicrogeracao(UcTrMicrogeracao dto);

        /// <summary>
        /// Método para trazer informações para o informativo de microgeração a distâcnia
        /// </summary>
        /// <param name="codigoUc"></param>
        /// <returns></returns>
        RetDadosInformativoMicrogeracaoDTO DadosInformativoMicrogeracao(long codigoUc);

        /// <summary>
        /// Método para salvar informações e gerar Atendimento
        /// </summary>
        string InformativoMicrogeracao(InformativoMicrogeracaoDTO dto);

        /// <summary>
        /// Método para gerar dados do gráfico de geração (canais em kWh)
        /// </summary>
        /// <param name="codigoUc"></param>
        /// <returns></returns>
        RetornoDadosHistoricoGeracaoConsumoCanais BuscaDadosHistoricoGeracaoConsumo(long codigoUc);




    }
}
