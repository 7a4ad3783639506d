/*
 * Chat bot operations are keyed mostly by a long codigoUc. One lookup takes a phone string and
 * returns a list of DadosRecuperaUcFone. The Informar… calls and GerarReligacao report their
 * outcome as a bool, and both GerarProtocolo… calls return an int.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot
{
    public interface IAplicAtendChatBot
    {
        List<DadosRecuperaUcFone> RecuperarUCsPeloFone(string fone);
        DadosUcChatBotDTO RecuperarDadosUC(long codigoUc);
        DadosParaReligacaoChatBotDTO RecuperarDadosParaReligacao(long codigoUc);
        bool InformarFaltaEnergia(InformarFaltaEnergiaChatBotDTO dto);
        bool InformarAutoLeitura(InformarAutoLeituraChatBotDTO dto);
        bool InformarServicoIluminacaoPublica(InformarServicoIluminacaoPublicaChatBotDTO dto);
        bool GerarReligacao(GerarReligacaoChatBotDTO dto);
        DadosDebitoChatBotDTO RecuperarDadosDebitos(long codigoUc, int codigoConsumidor);
        /// <summary>
        /// qtdeFaturas and totalDebitos are optional and default to null, so a caller may pass only
        /// codigoUc.
        /// </summary>
        int GerarProtocoloConsultaDebitos(long codigoUc, int? qtdeFaturas = null, decimal? totalDebitos = null);
        DadosCalendarioLeituraChatBotDTO RecuperaDadosInformarAutoLeitura(long codigoUc);
        RecuperarLinkPagtoFlexpagDTO RecuperarLinkPagtoFlexpag(RecuperarLinkPagtoFlexpagChatBotDTO dto);
        string RecuperarUltimaFaturaUc(long codigoUc);
        DadosSegundaViaChatBotDTO RecuperarDadosSegundaVia(long codigoUc, int codigoFatura);
        DadosTotalDebitosDTO RecuperarDadosTotalDebitos(long codigoUc, int codigoConsumidor);
        DadosPixDTO RecuperarDadosPix(long codigoUc, int codigoFatura);
        /// <summary>
        /// leituraKwh is an int, so the reading passed must be a whole number.
        /// </summary>
        int GerarProtocoloAutoLeitura(long codigoUc, int leituraKwh);
    }
}
