using System;
using System.Collections.Generic;
using Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// Invoice queries for a consumer unit. Unit codes are passed as long and invoice codes as int
    /// throughout this interface.
    /// </summary>
    public interface IAplicFatura
    {
        List<DadosRecuperarFaturasPorAnoDTO> RecuperarFaturasPorAno(RecuperarFaturasPorAnoDTO dto);

        /// <summary>
        /// Notas:
        /// *Quando não existir pelo menos o consumo de um ano, deve-se preencher com ‘0’ (zero)
        /// Histórico de consumo deve ser dos últimos 2 anos ou 60 meses.
        /// </summary>
        /// <param name="codigoUc"></param>
        /// <returns></returns>
        List<DadosRecuperarFaturasPorAnoDTO> RecuperarHistoricoFaturaConsumo60Meses(long codigoUc);
        RetDadosInfoConsumoHistorico RecuperarDadosInfoConsumoHistorico(long codigoUc);

        /// <summary>
        /// Recuperar os detalhes da fatura para apresentação baixo dos gráficos
        /// </summary>
        /// <param name="codigoFatura"></param>
        /// <returns></returns>
        RetDadosDetalheFatura RecuperaDetalhesFatura(int codigoFatura);

        /// <summary>
        /// The reference month comes in as a full DateTime. Implementations decide which parts of
        /// it they use.
        /// </summary>
        RetDadosDetalheFaturaCarrosselDTO RecuperaDetalhesFaturaCarrossel(long codigoUc, DateTime anoMesUltimaFatura);

        /// <summary>
        /// quantAnos sets how many years of history come back, one entry per history item.
        /// </summary>
        List<HistoricoConsumoEvolucaoDTO> RecuperarHistoricoFaturaConsumoPorAnos(long codigoUc, int quantAnos);

        ListaAnosDTO RecuperarAnosComFatura(long codigoUc);
        HistoricoFaturasMobileDTO RecuperarFaturasPorAnoMobile(int quantAnos, long codigoUc);
        List<FaturaAbertaMobileDTO> RecuperarFaturasAbertasMobile(long codigoUc);

        /// <summary>
        /// Returns a string rather than a DTO, so callers get the result already serialized or
        /// formatted.
        /// </summary>
        string InformativoImpostoDeRenda(InformativoImpostoDeRendaDTO dto);
        ListaAnosDTO RecuperarAnosComImposto(long codigoUc);

    }
}
