/*
 * Fetches PIS/COFINS rate records from the E2Comercial "AliquotasPisCofins/Listar" endpoint and
 * turns them into DTOs for the logged-in consumer. BuscarAliquotasPisCofins builds the URL, posts
 * the field list from GetQueryParams and passes the returned content to GetAliquotasPisCofins.
 * That method keeps the newest records by Id and picks either the associate or the general
 * effective rates, depending on three "S" flags. Those flags come from the consumer and from the
 * two parameter services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicAliquotasCofins : IAplicAliquotasPisCofins
    {

        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicConsumidor _aplicConsumidor;
        private readonly IAplicParamComOutros _aplicParamComOutros;
        private readonly IAplicParamComTributos _aplicParamComTributos;

        public AplicAliquotasCofins(IConfiguration configuracao,
                            IHttpContextAccessor context,
                            IAplicConsumidor aplicConsumidor,
                            IAplicParamComOutros aplicParamComOutros,
                            IAplicParamComTributos aplicParamComTributos)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicConsumidor = aplicConsumidor;
            _aplicParamComOutros = aplicParamComOutros;
            _aplicParamComTributos = aplicParamComTributos;

        }

        /// <summary>
        /// A null quant means the default of 12 records, as set in GetAliquotasPisCofins; the
        /// result is ordered newest Id first.
        /// </summary>
        public List<RetAliquotasPisCofinsDTO> BuscarAliquotasPisCofins(int? quant)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var propertyNameController = "AliquotasPisCofins";
            var propertyNameAction = "Listar";
            var urlConcatenada = httpHelper.MontaUrlE2Comercial(propertyNameController, propertyNameAction);
            var queryParams = GetQueryParams();
            var retorno = httpHelper.PostAsync<UseHttpResponse<List<AliquotasPisCofins>>, QueryParamsAv>(urlConcatenada, queryParams);

            // The full list is materialised before filtering, so ordering and trimming happen
            // locally rather than in the remote query.
            var aliquotasPisCofins = retorno.Content.ToList();
            return GetAliquotasPisCofins(aliquotasPisCofins, quant);

        }

        private QueryParamsAv GetQueryParams()
        {
            return new QueryParamsAv
            {
                Fields = new List<string>
                    {
                        "Id",
                        "AliqCofinsAssocEfetiva",
                        "AliqPisAssocEfetiva",
                        "AliqCofinsEfetiva",
                        "AliqPisEfetiva",
                        "AliqCofinsAssociado",
                        "AliqPisAssociado",
                        "AliqPis",
                        "AliqCofins"
                    }
            };
        }

        private List<RetAliquotasPisCofinsDTO> GetAliquotasPisCofins(List<AliquotasPisCofins> aliquotasPisCofins, int? quant)
        {
            // Trace: with Ids 202401 to 202412 and quant 3, the result holds 202412, 202411 and
            // 202410. A quant of 0 or a negative value yields an empty list, because Take returns
            // nothing for counts below one.
            int quantityToGet = 12;

            if (quant.HasValue)
            {
                quantityToGet = quant.Value;
            }

            // These four lookups run on every call, even when the fetched list is empty.
            var codigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario();
            var consumidor = _aplicConsumidor.BuscarConsumidor(codigoConsumidor);
            var paramComOutros = _aplicParamComOutros.BuscarParamComOutros();
            var paramComTributos = _aplicParamComTributos.BuscarParamComTributos();

            var response = aliquotasPisCofins.OrderByDescending(item => item.Id).Take(quantityToGet);

            // All three flags must equal "S" exactly (a case-sensitive comparison) for associate
            // rates to apply; any other value, including "s", falls through to the general rates.
            if (consumidor.Associado.Equals("S")
                    && paramComOutros.UsaQuotas.Equals("S")
                        && paramComTributos.PcDiferenteSocioNSocio.Equals("S"))
            {
                return response.Select(item => new RetAliquotasPisCofinsDTO()
                {
                    Competencia = item.Id,
                    AliquotaCofins = item.AliqCofinsAssocEfetiva,
                    AliquotaPis = item.AliqPisAssocEfetiva
                })
                .ToList();
            }

            // The general rates are used when the consumer is not an associate or when either
            // parameter flag is not "S".
            return response.Select(item => new RetAliquotasPisCofinsDTO()
            {
                Competencia = item.Id,
                AliquotaCofins = item.AliqCofinsEfetiva,
                AliquotaPis = item.AliqPisEfetiva,
            })
                .ToList();
        }
    }
}
