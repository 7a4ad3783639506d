using System.Collections.Generic;
using Seldavio.NetCore.Infra.Base;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ChatBot;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// Duplicate-invoice printing, PDF, XML, payment and digital-delivery operations.
    /// </summary>
    public interface IAplicImprimirFaturas
    {
        // Via Rapida
        List<ListaFaturasImpressaoDTO> MontaDadosFaturasEmAberto2ViaRapida(long codigoUc);

        /// <summary>
        /// The filter DTO drives which open invoices are listed, unlike the overloads that take
        /// only a unit code.
        /// </summary>
        List<ListaFaturasImpressaoDTO> RecuperarFaturasEmAberto(RecuperarListaFaturasImpressao2aViaDTO dto);

        /// <summary>
        /// Recupera a última fatura paga pelo cliente.
        /// </summary>
        ListaFaturasImpressaoDTO RecuperarUltimaFaturaPaga(long codigoUc);

        FaturasEmAbertoDTO MontaDadosFaturasEmAberto(long codigoUc);
        DadosRetornoUltimaFaturaUc RecuperarResumoUltimaFaturaUc(long codigoUc);

        DadosRetornoFatura RecuperarResumoFatura(int codigoCodFatura);

        /// <summary>
        /// tipoDoc is nullable, so callers may omit the document type; gerarAtendimento lets a
        /// caller request the link with or without opening a service record.
        /// </summary>
        string GerarLinkPdfFatura(long codigoUc, int codigoFatura, bool gerarAtendimento, int? tipoDoc = null);

        /// <summary>
        /// Recupera o xml de uma nota fiscal 3E
        /// </summary>
        /// <param name="codigoFatura">Código da fatura</param>
        /// <returns>XML da NF</returns>
        byte[] RecuperaXmlNf3e(int codigoFatura);

        /// <summary>
        /// Recupera o pix de uma fatura
        /// </summary>
        /// <param name="codigoFatura">Código da fatura</param>
        /// <returns>DadosRecuperarPixFaturaDTO</returns>
        DadosRecuperarPixFaturaDTO RecuperarPixFatura(int codigoFatura);
        /// <summary>
        /// Mobile summary for one invoice, keyed only by invoice code and not by unit.
        /// </summary>
        FaturaResumidaAgenciaMobileDTO RecuperarDadosFaturaMobile(int codigoFatura);

        /// <summary>
        /// Valida o token de acesso por link e a chave da UC e retorna o código de acordo com o retorno.
        /// </summary>
        int ValidarTokenDecodeUc2ViaFatura(string tokenDecodeUc);

        /// <summary>
        /// Recupera as 4 ultimas faturas com as datas de vencimentos e o link para baixar os PDFs
        /// </summary>
        List<Dados2ViaFaturaVencimentoELinkPdfDTO> Recuperar2ViaFaturaVencimentoELinkPdf(long codigoUc);

        /// <summary>
        /// Valida o token de acesso por link e a chave da UC, e retorna a UC e o Codigo da fatura em caso de sucesso.
        /// </summary>
        UcEFaturaDecodeDTO ValidarTokenDecodeUcEFaturaPdfFatura(string tokenDecodeUcEFatura);

        /// <summary>
        /// Recupera o PDF da fatura
        /// </summary>
        /// <param name="codigoUc">Código da UC</param>
        /// <param name="codigoFatura">Código da fatura</param>
        /// <returns>Retorna o link do PDF da fatura</returns>
        string PdfFatura(long codigoUc, int codigoFatura);

        /// <summary>
        /// Payment link lookup keyed by unit, not by invoice.
        /// </summary>
        RecuperarLinkPagtoFlexpagDTO RecuperarLinkPagtoFlexpag(long codigoUc);

        VerificaSePossuiEnvioDigitalDTO VerificaSePossuiEnvioDigital(UcEnvioDigitalDTO dto);

        /// <summary>
        /// Método para salvar ou atualizar o cadastro do email
        /// </summary>
        void SalvarUcEnvioDigital(SalvarUcEnvioDigitalDTO dto);

        /// <summary>
        /// Método para recuperar um UcEnvioDigital
        /// </summary>
        RecuperarDadosUcEnvioDigitalDTO RecuperarDadosUcEnvioDigital(UcEnvioDigitalDTO dto);

        /// <summary>
        /// Método utilizado para gerar um atendimento e retornar o código de acompanhamento para o chatbot.
        /// </summary>
        int GerarProtocolo2ViaChatBot(long codigoUc, int codigoFatura);

        /// <summary>
        /// Returns the domain Fatura entity rather than a DTO, unlike the other invoice lookups
        /// here.
        /// </summary>
        Fatura RecuperarDetalhesFatura(int codigoFatura);
    }
}
