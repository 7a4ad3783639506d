/*
 * Fetches one consumer unit's continuity indicators for a calendar year from the commercial
 * backend and reshapes them for the caller. BuscarIndicadoresContinuidade builds the endpoint URL
 * and posts a query with the unit code and a month range. It then copies each of the two result
 * lists into the return DTO item by item, renaming the target fields.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.IndicadoresContinuidade;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    /// <summary>
    /// Classe que representa a aplicação de Indicadores de Continuidade.
    /// </summary>
    public class AplicIndicadoresContinuidade : IAplicIndicadoresContinuidade
    {
        private readonly IHttpContextAccessor _context;
        private readonly IConfiguration _configuration;

        public AplicIndicadoresContinuidade(IHttpContextAccessor context,
            IConfiguration configuration)
        {
            _context = context;
            _configuration = configuration;
        }

        /// <summary>
        /// Busca as informações de Indicadores de Continuidade pelo os da requisição.
        /// </summary>
        public BuscarIndicadoresContinuidadeRetDTO BuscarIndicadoresContinuidade(BuscarIndicadoresContinuidadeDTO dto)
        {
            var retorno = new BuscarIndicadoresContinuidadeRetDTO();

            var http = new HttpHelperE2Comercial(_context, _configuration);
            string urlE2Comercial = http.MontaUrlE2Comercial("Uc", "ListarConsultaIndicesDeContinuidade");

            // Both bounds fall on the first day of a month, so for a year Y the query spans 1
            // January Y to 1 December Y. A year outside 1 to 9999 makes the DateTime constructor
            // throw ArgumentOutOfRangeException.
            var ucConsulta = new BuscarIndicadoresContinuidadeE2ComDTO
            {
                CodigoUc = dto.CodigoUc,
                AnoMesInicial = new DateTime(dto.Ano, 1, 1),
                AnoMesFinal = new DateTime(dto.Ano, 12, 01)
            };

            // The response envelope is unwrapped through Content, which carries both indicator
            // lists used below.
            var resultado = http.PostAsync<UseHttpResponse<ListarConsultaIndicesDeContinuidadeRetDTO>, BuscarIndicadoresContinuidadeE2ComDTO>(urlE2Comercial, ucConsulta).Content;

            // Per-period rows are copied one for one, keeping their order; the backend's DicMeta,
            // FicMeta and DmicMeta become MetaDic, MetaFic and MetaDmic.
            foreach (var resultadoConsulta in resultado.ListarConsultaIndicesDeContinuidadeDicFicDmicRetDTO)
            {
                retorno.ListaIndicadoresContinuidadeDicFicDemic.Add(new IndicadoresContinuidadeDicFicDemicDTO
                {
                    Periodo = resultadoConsulta.Periodo,
                    AnoMes = resultadoConsulta.AnoMes,
                    Eusd = resultadoConsulta.Eusd,
                    Dec = resultadoConsulta.Dec,
                    Fec = resultadoConsulta.Fec,
                    MetaDic = resultadoConsulta.DicMeta,
                    MetaFic = resultadoConsulta.FicMeta,
                    MetaDmic = resultadoConsulta.DmicMeta,
                    Dic = resultadoConsulta.Dic,
                    Fic = resultadoConsulta.Fic,
                    Dmic = resultadoConsulta.Dmic,
                    Perimetro = resultadoConsulta.Perimetro
                });
            }

            // Interruption rows are copied the same way, with DicriMeta renamed to MetaDicri and
            // the fall date kept as DataQueda.
            foreach (var resultadoConsulta in resultado.ListarConsultaIndicesDeContinuidadeDicriRetDTO)
            {
                retorno.ListaIndicadoresContinuidadeDicri.Add(new IndicadoresContinuidadeDicriDTO
                {
                    AnoMes = resultadoConsulta.AnoMes,
                    DataQueda = resultadoConsulta.DataQueda,
                    MetaDicri = resultadoConsulta.DicriMeta,
                    Dicri = resultadoConsulta.Dicri,
                    ValorDicri = resultadoConsulta.ValorDicri,
                    Perimetro = resultadoConsulta.Perimetro
                });
            }

            return retorno;
        }
    }
}
