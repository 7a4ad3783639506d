/*
 * Supports billing simulation for a consumer unit in two steps. `DadosSimularFaturamento` reads
 * the unit's tariff attributes and latest contracted demand to prefill the simulation screen.
 * `SimularFaturamento` first opens a protocol and records an attendance for the simulation, then
 * normalizes the submitted DTO by tariff prefix and group before posting it to the simulation
 * endpoint. Both public methods call `RecuperarTarifaBxRenda`, which reads the low-income tariff
 * code from parameter row `Id` 1 and throws if that row is missing. The attendance must be saved
 * before the simulation runs; if saving fails, the protocol is removed and the simulation never
 * starts.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using System.Linq;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Microsoft.Extensions.Configuration;
using Seldavio.NetCore.Infra.Base.Integracao;
using Seldavio.AgenciaVirtual.BFF.Infra;
using System.Web;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicSimulacaoFaturamento : IAplicSimulacaoFaturamento
    {

        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicProtocolo _aplicProtocolo;

        public AplicSimulacaoFaturamento(IConfiguration configuracao, IHttpContextAccessor context, IAplicProtocolo aplicProtocolo)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicProtocolo = aplicProtocolo;
        }

        #region RECUPERAR DADOS PARA TELA DE SIMULACAO DE FATURAMENTO
        /// <summary>
        /// Reads one unit by id and throws if it is absent. Contracted demand values are filled
        /// only for group `Alta` units; every other group returns zeros for all four demand values.
        /// </summary>
        public RetDadosSimularFaturamentoDTO DadosSimularFaturamento(long codigoUc)
		{
            var helperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);

            // These four locals keep 0 unless the `Alta` branch below assigns them. That is how
            // non-`Alta` units end up with zeroed demand.
            int consumoSazKwNp = 0;
            int consumoSazDmcrNp = 0;
            int consumoSazKwFp = 0;
            int consumoSazDmcrFp = 0;
            var url = helperE2Comercial.MontaUrlE2Comercial("Uc", "Listar");
            var paramsOrm = new QueryParamsAv
            {
                Fields = new List<string>() { "Grupo", "CodigoClasse", "CodigoSubclasse", "CodigoTarifa", "EnergiaIrrigacao", "LeituraSazonal", "Modalidade", "MedidoEmBaixa", "Fase", "UcDemanda" },
                Filters = new List<QueryParamsFilter>()
                {
                    new QueryParamsFilter
                    {
                        Property = "Id",
                        Operator = "equal",
                        Value = codigoUc
                    }
                }
            };

            // `FirstOrDefault` yields null when the id matches nothing, which the next line turns
            // into an exception carrying the unit code.
            var ucInfo = helperE2Comercial.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(url, paramsOrm).Content.ToList().FirstOrDefault();
            if (ucInfo == null) { throw new Exception("Erro ao ler dados da UC " + codigoUc + "."); }
			else
			{
                if(ucInfo.Grupo.Equals(EnumGrupo.Alta))
				{
                    
                    // Sorting by `AnoMes` descending puts the record with the greatest `AnoMes`
                    // first. With entries for 202301 and 202306, the 202306 record supplies the
                    // values below.
                    var excecoes = ucInfo.UcDemanda.OrderByDescending(x => x.AnoMes).ToList();
					if (excecoes.Any())
					{
                        var ultimaExcecao = excecoes.FirstOrDefault();
						// The seasonal reading decides which pair is filled. `Convencional` takes
						// only the Np quantity and limit, `Azul` takes both Np and Fp, and any
						// other value takes only the Fp pair.
						if (ucInfo.LeituraSazonal.Equals(EnumLeituraSazonal.Convencional))
						{
                            consumoSazKwNp = ultimaExcecao.QtdeContratadaNp;
                            consumoSazDmcrNp = ultimaExcecao.LimiteContratadaNp;
                            consumoSazKwFp = 0;
                            consumoSazDmcrFp = 0;
                        }
                        else if (ucInfo.LeituraSazonal.Equals(EnumLeituraSazonal.Azul))
                        {
                            consumoSazKwNp = ultimaExcecao.QtdeContratadaNp;
                            consumoSazDmcrNp = ultimaExcecao.LimiteContratadaNp;
                            consumoSazKwFp = ultimaExcecao.QtdeContratadaFp;
                            consumoSazDmcrFp = ultimaExcecao.LimiteContratadaFp;
                        }
                        else
                        {
                            consumoSazKwNp = 0;
                            consumoSazDmcrNp = 0;
                            consumoSazKwFp = ultimaExcecao.QtdeContratadaFp;
                            consumoSazDmcrFp = ultimaExcecao.LimiteContratadaFp;
                        }
                    }
                    else
					{
						// With no demand records, fixed defaults are used with the same Np/Fp
						// split as above. Note that 32 equals 30 × 1.05 rounded, which is the same
						// rule `SimularFaturamento` applies to derive limits.
						if (ucInfo.LeituraSazonal.Equals(EnumLeituraSazonal.Convencional))
						{
                            consumoSazKwNp = 30;
                            consumoSazDmcrNp = 32;
                            consumoSazKwFp = 0;
                            consumoSazDmcrFp = 0;
                        }
						else if (ucInfo.LeituraSazonal.Equals(EnumLeituraSazonal.Azul))
						{
                            consumoSazKwNp = 30;
                            consumoSazDmcrNp = 32;
                            consumoSazKwFp = 30;
                            consumoSazDmcrFp = 32;
                        }
						else
						{
                            consumoSazKwNp = 0;
                            consumoSazDmcrNp = 0;
                            consumoSazKwFp = 30;
                            consumoSazDmcrFp = 32;
                        }
					}
				}

                // `MedidoEmBaixa` is returned as `PerdaTrans`, and the four computed demand values
                // fill the contracted fields. `CodigoTarifaBxRenda` makes a second remote call, so
                // a missing parameter row fails the whole prefill.
                return new RetDadosSimularFaturamentoDTO
                {
                    Grupo = ucInfo.Grupo,
                    CodigoClasse = ucInfo.CodigoClasse,
                    CodigoSubClasse = ucInfo.CodigoSubclasse,
                    CodigoTarifa = ucInfo.CodigoTarifa,
                    EnergiaIrrigacao = ucInfo.EnergiaIrrigacao,
                    LeituraSazonal = ucInfo.LeituraSazonal,
                    Modalidade = ucInfo.Modalidade,
                    PerdaTrans = ucInfo.MedidoEmBaixa,
                    Fase = ucInfo.Fase,
                    QtdeContratadaNp = consumoSazKwNp,
                    LimiteContratadaNp = consumoSazDmcrNp,
                    QtdeContratadaFp = consumoSazKwFp,
                    LimiteContratadaFp = consumoSazDmcrFp,
                    CodigoTarifaBxRenda = RecuperarTarifaBxRenda(helperE2Comercial)
                };
            }
        }
        #endregion

        #region SIMULAR FATURAMENTO
        /// <summary>
        /// The method runs in a fixed order: open protocol, save attendance, normalize `dto` in
        /// place, run simulation, return its items. The caller's `dto` object is modified by the
        /// normalization steps.
        /// </summary>
        public RetSimularFaturamentoDTO SimularFaturamento(SimularFaturamentoDTO dto)
        {
            var helperE2Comercial = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var helperE2AgenciaVirtual = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

            var protocoloPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();
            // The protocol is opened outside the `try`. A failure inside `IniciaProtocolo`
            // therefore never reaches the removal in the `catch`.
            var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.TarifasFaturaFaturamentoCobranca, protocoloPai);
            // The `try` covers the consumer lookup and the attendance post. On any exception the
            // protocol is removed, and a new exception is thrown that carries only the original
            // message text.
            try
            {
                #region SALVAR ATENDIMENTO DA SIMULAÇÃO
                // The helper returns null when the unit is not found. The dereference on the next
                // line then throws inside the `try`, so the protocol is still removed.
                var consumidor = RecuperarConsumidorSimulacaoFaturamento(helperE2Comercial, dto.CodigoUc);
                // Called before `Nome` and `Inscricao` are copied into the attendance, so the
                // saved values are the ones after this call.
                consumidor.Consumidor.TratativaStringProperties();
                var urlAtendimento = helperE2AgenciaVirtual.MontaUrlE2AgenciaVirtual("Uc", "AtualizarAtendimentoTarifasFaturaFaturamentoCobranca");
                var atend = new AtualizarAtendimentoTarifasFaturaFaturamentoCobrancaDTO
                {
                    CodigoAtendimento = atendimento.Id,
                    CodigoAtendimentoPai = protocoloPai,
                    CodigoUc = dto.CodigoUc,
                    Descricao = "Simulação de faturamento",
                    Procedente = EnumProcedenteAtendimento.NaoSeAplica,
                    Classificacao = 10,
                    SubClassificacao = 1,
                    CodigoConsumidor = consumidor.Consumidor.Id,
                    Requerente = consumidor.Consumidor.Nome,
                    InscricaoRequerente = consumidor.Consumidor.Inscricao,
                    ServicoSemUc = "N",
                    Detalhe = 1,
                    CodigoTipologia = 10106
                };
                // The response is not inspected. Only an exception thrown by the call sends
                // control to the `catch`.
                helperE2AgenciaVirtual.PostAsync<UseHttpResponse<object>, AtualizarAtendimentoTarifasFaturaFaturamentoCobrancaDTO>(urlAtendimento, atend);
                #endregion
            }
            catch (Exception e)
            {
                _aplicProtocolo.RemoverProtocolo(atendimento);
                throw new Exception("Erro ao salvar atendimento da simulação de faturamento: " + e.Message);
            }


            // Keeps the first two characters as the tariff prefix when the code is longer than one
            // character. "B1X" becomes "B1", while "B" stays "B".
            var tarifa = dto.CodigoTarifa.Length > 1 ? dto.CodigoTarifa.Substring(0, 2) : dto.CodigoTarifa;
            // Read once and used twice below. The B1 branch compares it with the full
            // `CodigoTarifa`, and the `Baixa` branch uses it to detect the low-income tariff.
            var codigoTarifaBxRenda = RecuperarTarifaBxRenda(helperE2Comercial);
            // Stays 0 unless the low-income rule in the `Baixa` branch sets it to 4. It is sent to
            // the simulation as `TipoBeneficioTsee`.
            var tipoBeneficioTsee = 0;
            // B2, or a group "B" unit with any irrigation setting other than Nao, is forced to
            // class 4, subclass 1.
            if (tarifa.Equals("B2") || (dto.EnergiaIrrigacao != EnumEnergiaIrrigacao.Nao && dto.Grupo.Equals(EnumGrupo.Baixa)))
            {
                dto.CodigoClasse = 4;
                dto.CodigoSubclasse = 1;
            }
            else if (tarifa.Equals("B1"))
            {
                // For a B1 prefix, the subclass is 2 only when the full submitted code equals the
                // low-income code, and 1 otherwise.
                dto.CodigoClasse = 1;
                if (!codigoTarifaBxRenda.Equals(dto.CodigoTarifa))
                {
                    dto.CodigoSubclasse = 1;
                }
                else
                {
                    dto.CodigoSubclasse = 2;
                }
            }
            else if (tarifa.Equals("B3"))
            {
                // Prefixes matching none of these branches, such as "A4", keep the class and
                // subclass the caller submitted.
                dto.CodigoClasse = 3;
                dto.CodigoSubclasse = 1;
            }


            // This block must run after the class rules above, because the low-income case
            // overrides them. A `Baixa` unit on the low-income tariff with irrigation first gets
            // class 4 from the B2/irrigation rule, and here ends as class 1, subclass 2, with
            // irrigation set to `Nao`.
            if (dto.Grupo.Equals(EnumGrupo.Baixa))
            {
                dto.PerdaTrans = "N";

                dto.ConsumoSazKwFp = 0;
                dto.ConsumoSazDmcrFp = 0;
                dto.LimiteContratadaFp = 0;

                dto.ConsumoSazKwNp = 0;
                dto.ConsumoSazDmcrNp = 0;
                dto.LimiteContratadaNp = 0;

                if (dto.CodigoTarifa.Equals(codigoTarifaBxRenda))
                {
                    // This is the only place `tipoBeneficioTsee` becomes nonzero. It requires a
                    // `Baixa` unit whose full tariff code matches the parameter.
                    tipoBeneficioTsee = 4;
                    dto.CodigoClasse = 1;
                    dto.CodigoSubclasse = 2;
                    dto.EnergiaIrrigacao = EnumEnergiaIrrigacao.Nao;
                    dto.Modalidade = EnumModalidadeTarifa.Convencional;
                }
            }
            else
            {
                // Outside `Baixa`, the modality is always forced to `Convencional`. Each limit is
                // the contracted quantity × 1.05, rounded with `Math.Round`'s default to-even
                // midpoint rule: 30 gives 31.5, which rounds to 32, while 50 gives 52.5, which
                // rounds to 52.
                dto.Modalidade = EnumModalidadeTarifa.Convencional;
                // `Convencional` keeps only Np values and `Verde` keeps only Fp values. Any other
                // reading, `Azul` included, derives both limits.
                if (dto.LeituraSazonal.Equals(EnumLeituraSazonal.Convencional))
                {
                    dto.ConsumoSazKwFp = 0;
                    dto.ConsumoSazDmcrFp = 0;
                    dto.LimiteContratadaNp = Convert.ToInt32(Math.Round(dto.QtdeContratadaNp * 1.05m, 0));
                    dto.LimiteContratadaFp = 0;
                }
                else if (dto.LeituraSazonal.Equals(EnumLeituraSazonal.Verde))
                {
                    dto.ConsumoSazKwNp = 0;
                    dto.ConsumoSazDmcrNp = 0;
                    dto.LimiteContratadaNp = 0;
                    dto.LimiteContratadaFp = Convert.ToInt32(Math.Round(dto.QtdeContratadaFp * 1.05m, 0));
                }
                else
                {
                    dto.LimiteContratadaNp = Convert.ToInt32(Math.Round(dto.QtdeContratadaNp * 1.05m, 0));
                    dto.LimiteContratadaFp = Convert.ToInt32(Math.Round(dto.QtdeContratadaFp * 1.05m, 0));
                }
            }

            #region EXECUÇÃO SIMULAÇÃO
            var urlSimularFaturamento = helperE2AgenciaVirtual.MontaUrlE2AgenciaVirtual("SimulacaoFaturamentoTmp", "SimulacaoFaturamento");
            // The normalized `dto` values are copied field by field, together with the locally
            // computed `tipoBeneficioTsee`. A field left out of this initializer is not sent to
            // the simulation.
            SimulacaoFaturamentoDTO simulacaoTemp = new SimulacaoFaturamentoDTO()
            {
                ConsumoSazDmcrReservado = dto.ConsumoSazDmcrReservado,
                ConsumoSazUferReservado = dto.ConsumoSazUferReservado,
                ConsumoSazKwReservado = dto.ConsumoSazKwReservado,
                ConsumoSazKwhReservado = dto.ConsumoSazKwhReservado,
                ConsumoSazDmcrFp = dto.ConsumoSazDmcrFp,
                ConsumoSazDmcrNp = dto.ConsumoSazDmcrNp,
                ConsumoSazUferFp = dto.ConsumoSazUferFp,
                ConsumoSazUferNp = dto.ConsumoSazUferNp,	
                ConsumoSazKvarh = dto.ConsumoSazKvarh,
                ConsumoSazKwFp = dto.ConsumoSazKwFp,	
                ConsumoSazKwhFp = dto.ConsumoSazKwhFp,	
                ConsumoSazKwNp = dto.ConsumoSazKwNp,
                ConsumoSazKwhNp = dto.ConsumoSazKwhNp,	
                ConsumoConvDmcrReservado = dto.ConsumoConvDmcrReservado,
                ConsumoConvUferReservado = dto.ConsumoConvUferReservado,
                ConsumoConvKwReservado = dto.ConsumoConvKwReservado,	
                ConsumoConvKwhReservado = dto.ConsumoConvKwhReservado,
                ConsumoConvDmcr = dto.ConsumoConvDmcr,	
                ConsumoConvUfer = dto.ConsumoConvUfer,	
                ConsumoConvKvarh = dto.ConsumoConvKvarh,	
                ConsumoConvKw = dto.ConsumoConvKw,
                ConsumoConvKwh = dto.ConsumoConvKwh,
                PercentualBrancaIrrigacao = dto.PercentualBrancaIrrigacao,	
                PercentualBrancaFp = dto.PercentualBrancaFp,	
                PercentualBrancaInt = dto.PercentualBrancaInt,	
                PercentualBrancaNp = dto.PercentualBrancaNp,	
                ConsumoBrancaReativo = dto.ConsumoBrancaReativo,	
                ConsumoBrancaIrrigacao = dto.ConsumoBrancaIrrigacao,	
                ConsumoBrancaFp = dto.ConsumoBrancaFp,	
                ConsumoBrancaInt = dto.ConsumoBrancaInt,	
                ConsumoBrancaNp = dto.ConsumoBrancaNp,	
                ConsumoBrancaKwh = dto.ConsumoBrancaKwh,
                ConsumoBtIrrigacao = dto.ConsumoBtIrrigacao,	
                ConsumoBtReativo = dto.ConsumoBtReativo,	
                ConsumoBtKwh = dto.ConsumoBtKwh,	
                LimiteContratadaFp = dto.LimiteContratadaFp,
                QtdeContratadaFp = dto.QtdeContratadaFp,
                LimiteContratadaNp = dto.LimiteContratadaNp,	
                QtdeContratadaNp = dto.QtdeContratadaNp,	
                Fase = dto.Fase,	
                Modalidade = dto.Modalidade,	
                PerdaTrans = dto.PerdaTrans,
                LeituraSazonal = dto.LeituraSazonal,
                EnergiaIrrigacao = dto.EnergiaIrrigacao,
                TipoBeneficioTsee = tipoBeneficioTsee,
                CodigoTarifa = dto.CodigoTarifa,
                CodigoSubclasse = dto.CodigoSubclasse,
                CodigoClasse = dto.CodigoClasse,
                Grupo = dto.Grupo,
                CodigoUc = dto.CodigoUc
            };

            // The simulation runs after the `try` has completed. A failure here does not remove
            // the protocol or the attendance already saved.
            var resultSimulacao = helperE2AgenciaVirtual.PostAsync<UseHttpResponse<List<ItensSimulacaoFatDTO>>, SimulacaoFaturamentoDTO>(urlSimularFaturamento, simulacaoTemp);
            var itensSimulacao = resultSimulacao.Content.ToList();
            #endregion
            return new RetSimularFaturamentoDTO
            {
                ItensSimulacaoFatDto = itensSimulacao
            };
        }


        /// <summary>
        /// Reads the id, name and registration of the unit's consumer. It returns null when no unit
        /// matches, and the caller handles that inside its `try`.
        /// </summary>
        private DadosConsumidorTarifasFaturaFaturamentoCobrancaDTO RecuperarConsumidorSimulacaoFaturamento(HttpHelperE2Comercial helper, long codigoUc)
        {
            var url = helper.MontaUrlE2Comercial("Uc", "Listar");
            var paramsOrm = new QueryParamsAv
            {
                Fields = new List<string>() { "Id", "Consumidor.Id", "Consumidor.Nome", "Consumidor.Inscricao" },
                Filters = new List<QueryParamsFilter>()
                {
                    new QueryParamsFilter
                    {
                        Property = "Id",
                        Operator = "equal",
                        Value = codigoUc
                    }
                }
            };
            return helper.PostAsync<UseHttpResponse<List<DadosConsumidorTarifasFaturaFaturamentoCobrancaDTO>>, QueryParamsAv>(url, paramsOrm).Content.ToList().FirstOrDefault();
        }

        /// <summary>
        /// Always reads parameter row `Id` 1 and throws when that row is absent. Each call makes
        /// its own remote request.
        /// </summary>
        private string RecuperarTarifaBxRenda(HttpHelperE2Comercial helper)
        {
            var url = helper.MontaUrlE2Comercial("ParamComOutrasTar", "Listar");
            var paramsOrm = new QueryParamsAv
            {
                Fields = new List<string>() { "Id", "CodigoTarifaBxRenda"},
                Filters = new List<QueryParamsFilter>()
                {
                    new QueryParamsFilter
                    {
                        Property = "Id",
                        Operator = "equal",
                        Value = 1
                    }
                }
            };
            var result = helper.PostAsync<UseHttpResponse<List<ParamComOutrasTar>>, QueryParamsAv>(url, paramsOrm).Content.ToList().FirstOrDefault();
            if (result == null)
			{
                throw new Exception("Erro ao ler parâmetros de Taxas e serviços no Comercial.");
            }
            return result.CodigoTarifaBxRenda;
        }
        #endregion
    }
}
