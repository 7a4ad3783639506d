/*
 * Serves invoice data to the mobile app. It returns the typeable line (LinhaDigitavel) and its
 * five groups for an energy invoice or another kind of charge, and it downloads the PDF of an
 * invoice or of a collection slip. RecuperarCodigoDeBarraMobile picks its source by invoice type
 * and then fills in whichever form is missing, so both Legenda1 to Legenda5 and LinhaDigitavel are
 * set. Each PDF method first obtains a URL and then downloads its bytes with WebClient. One gets
 * the URL through IAplicImprimirFaturas, the other from the EmissaoDocumentos endpoint. Failures
 * are rethrown as plain exceptions with a Portuguese message.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;
using static Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.FaturasMobiles.DTO;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.FaturasMobiles
{
    public class AplicFaturaMobile :IAplicFaturaMobile
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicUc _aplicUc;
        private readonly IAplicConsumidor _aplicConsumidor;
        private readonly IAplicImprimirFaturas _aplicImprimirFaturas;
        public AplicFaturaMobile(IConfiguration configuracao, IHttpContextAccessor context, IAplicUc aplicUc, IAplicConsumidor aplicConsumidor, IAplicImprimirFaturas aplicImprimirFaturas)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicUc = aplicUc;
            _aplicConsumidor = aplicConsumidor;
            _aplicImprimirFaturas = aplicImprimirFaturas;
        }
        /// <summary>
        /// Energia reads by invoice id from the commercial service, and Outras reads by
        /// codigoSequencial from the virtual agency service. Outras without codigoSequencial
        /// throws. Any other type skips both lookups and returns an empty DTO, because its null
        /// RecebeBloqueto matches neither flag.
        /// </summary>
        public RecuperarCodigoDeBarraMobileDTO RecuperarCodigoDeBarraMobile(DebitosTipoFaturaMobile tipoFatura, int codigoFatura, int? codigoSequencial)
        {
            RecuperarCodigoDeBarraMobileDTO dto = new RecuperarCodigoDeBarraMobileDTO();
            if (tipoFatura == DebitosTipoFaturaMobile.Energia)
            {
                try
                {
                    var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
                    var urlBase = httpHelper.MontaUrlE2Comercial("BaseFaturaWeb", "Listar");

                    QueryParamsAv queryParam = new QueryParamsAv()
                    {
                        Fields = new List<string>()
                       {
                            "Id",
                            "NumeroFiscal",
                            "DataVencimento",
                            "ValorFatura",
                            "Legenda5",
                            "Legenda4",
                            "Legenda3",
                            "Legenda2",
                            "Legenda1",
                            "LinhaDigitavel",
                            "Barra",
                            "RecebeBloqueto"
                        },
                        Filters = new List<QueryParamsFilter>() {
                            new QueryParamsFilter() {
                                Property = "Id",
                                Operator = "equal",
                                Value = codigoFatura
                            }
                        }
                    };
                    // FirstOrDefault yields null when no invoice has this id. The next line then
                    // throws, and the catch turns that, like any other failure in this block, into
                    // "Fatura inválida".
                    dto = httpHelper.PostAsync<UseHttpResponse<List<RecuperarCodigoDeBarraMobileDTO>>, QueryParamsAv>(urlBase, queryParam).Content.FirstOrDefault();
                    // NumeroFiscalStr is set only on this path, and a null NumeroFiscal gives an
                    // empty string.
                    dto.NumeroFiscalStr = dto.NumeroFiscal.ToString();
                    // With "N" the line is rebuilt by joining the five groups with no separator,
                    // so "1", "2", "3", "4", "5" gives "12345".
                    if (dto.RecebeBloqueto == "N" )
                    {
                        dto.LinhaDigitavel = dto.Legenda1 + dto.Legenda2 + dto.Legenda3 + dto.Legenda4 + dto.Legenda5;
                    }
                }
                catch
                {
                    throw new Exception("Fatura inválida");
                }
            }
            else if (tipoFatura == DTO.DebitosTipoFaturaMobile.Outras && codigoSequencial != null)
            {
                try
                {
                    var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
                    var urlBase = httpHelper.MontaUrlE2AgenciaVirtual("Uc", "RecuperarOutraFatura");
                    var queryParam = $"?codigoSequencial={codigoSequencial}";
                    // A failed lookup and a null Content both end up as "Codigo sequencial
                    // inválido".
                    dto = httpHelper.GetAsync<UseHttpResponse<RecuperarCodigoDeBarraMobileDTO>>(urlBase + queryParam).Content;
                    if (dto.RecebeBloqueto == "N")
                    {
                        dto.LinhaDigitavel = dto.Legenda1 + dto.Legenda2 + dto.Legenda3 + dto.Legenda4 + dto.Legenda5;
                    }
                }
                catch
                {
                    throw new Exception("Codigo sequencial inválido");
                }

            }
            else if (tipoFatura == DTO.DebitosTipoFaturaMobile.Outras && codigoSequencial == null)
            {

                throw new Exception("Codigo sequencial é necessário para faturas de tipo 'Outras'");
            }
            // This step runs after both branches and outside their try blocks, so a failure here
            // is not rewrapped. With "S" the line is split on single spaces and the groups come
            // from positions 0, 2, 4, 6 and 8, so it needs at least nine tokens. For example, "A x
            // B x C x D x E" gives Legenda1 "A" through Legenda5 "E".
            if (dto.RecebeBloqueto == "S") {

                var legendas = dto.LinhaDigitavel.Split(' ');
                dto.Legenda1 = legendas[0];
                dto.Legenda2 = legendas[2];
                dto.Legenda3 = legendas[4];
                dto.Legenda4 = legendas[6];
                dto.Legenda5 = legendas[8];
            }
            return dto;
        }


        public byte[] RecuperarPdfFaturaMobile(long codigoUc, int codigoFatura)
        {
            try
            {
                // The whole document at this URL is read into memory, and the using declaration
                // disposes the WebClient when the method exits.
                string url = _aplicImprimirFaturas.GerarLinkPdfFatura(codigoUc, codigoFatura, true);

                using var webClient = new WebClient();

                return webClient.DownloadData(url);
            }
            catch (Exception ex)
            {

                // Only the original message is carried over, prefixed with "Erro ao buscar fatura
                // - "; the original exception is not attached as the inner exception.
                throw new Exception("Erro ao buscar fatura - " + ex.Message);
            }
        }
        public byte[] RecuperarPdfBarraMobile(long codigoUc, int codigoFatura)
        {
            try
            {
                var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
                var urlBase = httpHelper.MontaUrlE2AgenciaVirtual("Uc", "EmissaoDocumentos");

                EmissaoDocumentosDTO emissaoDTO = new EmissaoDocumentosDTO();
                // Tipo carries the BarraDeArrecadacao document type as its int value and Id
                // carries the invoice code, and the service answers with a LinkPdf for that
                // document.
                emissaoDTO.Tipo = (int)EnumTipoDocImpressaoDoc.BarraDeArrecadacao;
                emissaoDTO.CodigoUc = codigoUc;
                emissaoDTO.Id = codigoFatura;
                var dto = httpHelper.PostAsync<UseHttpResponse<RetEmissaoDocumentosDTO>, EmissaoDocumentosDTO>(urlBase, emissaoDTO).Content;

                // The bytes come from a second request to the returned LinkPdf. An error in either
                // request becomes "Erro ao buscar código de barra - " followed by the original
                // message.
                string url = dto.LinkPdf;

                using var webClient = new WebClient();

                return webClient.DownloadData(url);
            }
            catch (Exception ex)
            {

                throw new Exception("Erro ao buscar código de barra - " + ex.Message);
            }
        }
    }

    /// <summary>
    /// Groups the enum and DTOs used above as nested types, which the using static directive at the
    /// top brings into scope.
    /// </summary>
    public class DTO
    {
        public enum DebitosTipoFaturaMobile
        {
            Energia = 1,
            Outras = 2
        }
        /// <summary>
        /// Shape shared by both sources. RecebeBloqueto "S" derives the five groups from
        /// LinhaDigitavel, and "N" rebuilds LinhaDigitavel from the groups.
        /// </summary>
        public class RecuperarCodigoDeBarraMobileDTO
        {
            public int Id { get; set; }
            public string NumeroFiscalStr { get; set;}
            public int? NumeroFiscal { get; set; }
            public DateTime? DataVencimento { get; set; }
            public double ValorFatura { get; set; }
            public string Legenda5 { get; set; }
            public string Legenda4 { get; set; }
            public string Legenda3 { get; set; }
            public string Legenda2 { get; set; }
            public string Legenda1 { get; set; }
            public string LinhaDigitavel { get; set; }
            public string Barra { get; set; }
            public string RecebeBloqueto { get; set; }


        }
        public class CodigoDeBarrasDTO 
        {
            public string LinhaDigitavel { get; set; }

        }
        /// <summary>
        /// Request body for EmissaoDocumentos: the document type as an int, the UC code and the
        /// invoice id.
        /// </summary>
        public class EmissaoDocumentosDTO
        {
           
            public int Tipo { get; set; }
         
            public long CodigoUc { get; set; }
           
            public int Id { get; set; }
           
        }
        public class RetEmissaoDocumentosDTO 
        {
            public string LinkPdf { get; set; }
            
        }

    }
}
