/*
 * Builds the green, yellow and red flag tariffs for a consumer unit and records each first enquiry
 * as a service record. The entry point finds the tariff table in force, loads the unit, and
 * fetches the conventional tariff rows for that table and tariff code. MontaDadosTarifasBandeiras
 * then chooses a filler from the unit's group, class, modality and supply type. The local Buscar*
 * methods copy row values, while the injected services receive the unit and table code.
 * AtualizaBandeiraVigente runs last and marks the flag in force. Unless a matching record already
 * exists under the same parent protocol, a protocol is opened and a record is posted, and the
 * protocol is removed if the post fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Domain.Base;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    /// <summary>
    /// Holds only injected dependencies and keeps no per-request state in fields. HTTP helpers are
    /// built fresh inside each method from the accessor and configuration, so concurrent calls
    /// share nothing but these references.
    /// </summary>
    public class AplicTarifasConvencional : IAplicTarifasConvencional
    {
        /// <summary>
        /// Configuration and the HTTP context accessor are never read directly here. They are only
        /// handed to the HTTP helper constructors on each call.
        /// </summary>
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        /// <summary>
        /// The modality, special, irrigation and free-supply services below all receive the same
        /// result DTO by ref and write into its flag objects, which MontaDadosTarifasBandeiras
        /// creates beforehand.
        /// </summary>
        private readonly IAplicTarifasVerde _aplicTarifasVerde;
        private readonly IAplicTarifasAzul _aplicTarifasAzul;
        private readonly IAplicTarifasEspecial _aplicTarifasEspecial;
        /// <summary>
        /// Read only by AtualizaBandeiraVigente to find the flag of the current billing closing.
        /// </summary>
        private readonly IAplicFechamentoFaturamento _aplicFechamentoFaturamento;
        private readonly IAplicTarifasIrrigacao _aplicTarifasIrrigacao;
        private readonly IAplicTarifasConsumoLivre _aplicTarifasConsumoLivre;
        private readonly IAplicTarifasLivreTusd _aplicTarifasLivreTusd;
        /// <summary>
        /// Loads the unit and its consumer for the entry point.
        /// </summary>
        private readonly IAplicUc _aplicUc;
        /// <summary>
        /// Opens the enquiry protocol before the record is posted, and removes it again if posting
        /// fails.
        /// </summary>
        private readonly IAplicProtocolo _aplicProtocolo;

        /// <summary>
        /// Only stores the dependencies and performs no calls. Because nothing checks them for
        /// null, a missing service shows up only when the branch that uses it runs.
        /// </summary>
        public AplicTarifasConvencional(IConfiguration configuracao, IHttpContextAccessor context, IAplicTarifasVerde aplicTarifasVerde
                                    , IAplicTarifasAzul aplicTarifasAzul, IAplicFechamentoFaturamento aplicFechamentoFaturamento, IAplicTarifasEspecial aplicTarifasEspecial
                                    , IAplicTarifasIrrigacao aplicTarifasIrrigacao, IAplicTarifasConsumoLivre aplicTarifasConsumoLivre, IAplicTarifasLivreTusd aplicTarifasLivreTusd
                                    , IAplicUc aplicUc, IAplicProtocolo aplicProtocolo)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicTarifasVerde = aplicTarifasVerde;
            _aplicTarifasAzul = aplicTarifasAzul;
            _aplicTarifasEspecial = aplicTarifasEspecial;
            _aplicFechamentoFaturamento = aplicFechamentoFaturamento;
            _aplicTarifasIrrigacao = aplicTarifasIrrigacao;
            _aplicTarifasConsumoLivre = aplicTarifasConsumoLivre;
            _aplicTarifasLivreTusd = aplicTarifasLivreTusd;
            _aplicUc = aplicUc;
            _aplicProtocolo = aplicProtocolo;
        }

        /// <summary>
        /// Returns the tariffs and may also create a protocol and a service record as a side
        /// effect. Every call performs the table lookup, the unit load and the tariff queries, even
        /// when the enquiry was already recorded.
        /// </summary>
        public RetTarifasBandeirasDTO BuscarTarifasBandeiras(long codigoUc)
        {
            // The table is resolved before the unit is loaded; its Id is later passed on to every
            // delegated service, so all flags come from the same table.
            var codigoTabela = BuscaTabelaVigente();
            // Both the unit and its consumer go through TratativaStringProperties before any of
            // their values are used below, including the tariff code in the query and the consumer
            // name and inscription in the record.
            var uc = _aplicUc.BuscarDadosUc(codigoUc);
            uc.TratativaStringProperties();
            uc.Consumidor.TratativaStringProperties();
            // This helper targets a different base than the comercial helper used for queries, and
            // it is only used inside the try block to post the record.
            var httpE2 = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            // The parent protocol comes from the current request's token data. The same value
            // feeds the existence check, the new protocol and the record's CodigoAtendimentoPai.
            var protocolo = DadosTokenHelper.Dados().RecuperarProtocoloPai();

            // The tariffs are built before the existence check, so a failure in any filler or
            // delegated service throws before any protocol is opened.
            var dadosTarifas = BuscarTarifasBandeiras(uc, codigoTabela);

            // Repeated enquiries under one parent protocol, unit and consumer return the tariffs
            // without opening a second service record.
            if(ExisteAtendimentoTaxasTarifas(protocolo, codigoUc, uc.Consumidor.Id))
                return dadosTarifas;
            
            // The enquiry is recorded only when no matching record exists under the same parent
            // protocol; the tariff values are already built by this point, so a failure below
            // still discards them by throwing.
            var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.TarifasFaturaFaturamentoCobranca, protocolo);
            // Only the URL, DTO and post are guarded. An exception from IniciaProtocolo itself
            // propagates as is, because no protocol exists yet that would need removing.
            try
            {
                var atualizarUrl = httpE2.MontaUrlE2AgenciaVirtual("Uc", "AtualizarAtendimentoTarifasFaturaFaturamentoCobranca");
                // Descricao and CodigoTipologia must keep satisfying the filters in
                // ExisteAtendimentoTaxasTarifas. For example, "Informação de taxas e tarifas"
                // contains the words of "taxas e tarifas", and 10106 equals the tipology filter,
                // so the next call under the same parent finds this record and returns early.
                var dadosAtendimento = new AtualizarAtendimentoTarifasFaturaFaturamentoCobrancaDTO
                {
                    CodigoAtendimento = atendimento.Id,
                    CodigoAtendimentoPai = protocolo,
                    CodigoUc = codigoUc,
                    Descricao = "Informação de taxas e tarifas",
                    Procedente = EnumProcedenteAtendimento.NaoSeAplica,
                    Classificacao = 10,
                    SubClassificacao = 1,
                    CodigoConsumidor = uc.Consumidor.Id,
                    Requerente = uc.Consumidor.Nome,
                    InscricaoRequerente = uc.Consumidor.Inscricao,
                    ServicoSemUc = "N",
                    Detalhe = 0,
                    CodigoTipologia = 10106
                };
                // The response of this post is not inspected; only an exception reaches the catch
                // block and triggers removal of the protocol.
                httpE2.PostAsync<UseHttpResponse<object>, AtualizarAtendimentoTarifasFaturaFaturamentoCobrancaDTO>(atualizarUrl, dadosAtendimento);
                // Returns the same object as the early return, so callers cannot tell whether a
                // record was created.
                return dadosTarifas;
            }
            catch (Exception ex)
            {                
                // The protocol opened just above is removed when the record update fails, so no
                // protocol is left without its service record; the original exception is replaced
                // by one carrying only its message.
                _aplicProtocolo.RemoverProtocolo(atendimento);
                // Callers see a plain System.Exception whose message is the fixed prefix followed
                // by the original message. The original exception type is not preserved as an
                // inner exception.
                throw new Exception("Erro ao salvar atendimento da simulação de faturamento: " + ex.Message);
            }
            
        }

        /// <summary>
        /// Public, so it can be called on its own to get the table Id. Each call queries the full
        /// table list.
        /// </summary>
        public int BuscaTabelaVigente()
        {
            var httpE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);
            // Only Id and InicioVigencia are requested, because those are the only two values the
            // selection reads.
            var urlTabelas = httpE2Comercial.MontaUrlE2Comercial("TarifasTabelas", "Listar");
            var queryTabelas = new QueryParamsAv
            {
                Fields = new List<string> { "Id", "InicioVigencia" }
            };
            // Picks the table whose InicioVigencia is the latest that has already started. An empty
            // list makes FirstOrDefault return null and the Id access throw.
            return httpE2Comercial.PostAsync<UseHttpResponse<List<TarifasTabelas>>, QueryParamsAv>(urlTabelas, queryTabelas).Content.ToList().Where(x => x.InicioVigencia <= DateTime.Now).OrderByDescending(x => x.InicioVigencia).FirstOrDefault().Id;
        }

        /// <summary>
        /// This overload can be called with an already loaded unit. It mutates that unit's tariff
        /// code in one case, and it forwards the table code so delegated services query the same
        /// table.
        /// </summary>
        public RetTarifasBandeirasDTO BuscarTarifasBandeiras(Uc uc, int codigoTabela)
        {
            // A fresh comercial helper is built here rather than sharing the one from
            // BuscaTabelaVigente.
            var httpE2Comercial = new HttpHelperE2Comercial(_context, _configuracao);
            var urlEnergia = httpE2Comercial.MontaUrlE2Comercial("TarifasConvencional", "Listar");
            // For class 1 with a subclass above 1 the tariff code is overwritten before querying,
            // and the Uc object passed in keeps the new code. MontaDadosTarifasBandeiras uses the
            // same test to pick the banded price path, so the two conditions must change together.
            if(uc.CodigoClasse == 1 && uc.CodigoSubclasse > 1)
            {
                // In this class the new code is read only by the query below, but any delegated
                // service that later receives this unit will also see it.
                uc.CodigoTarifa = "B1r";
            }
            // The query is filtered by table and tariff code together, so the result is expected
            // to hold the rows of that tariff, one per flag.
            var query = GetQueryParamsTarifasConvencional(codigoTabela, uc.CodigoTarifa);
            // The rows go to the builder in the order the list service returns them. Order matters
            // because the fillers let the last row of a flag win.
            var tarifasConv = httpE2Comercial.PostAsync<UseHttpResponse<List<TarifasConvencional>>, QueryParamsAv>(urlEnergia, query).Content.ToList();
            // The table code is passed on because the delegated services do not use these rows and
            // instead run their own queries for the same table.
            return MontaDadosTarifasBandeiras(uc, tarifasConv, codigoTabela);
        }

        /// <summary>
        /// Returns the query for the conventional tariff list. It names the columns to fetch and
        /// adds two equality filters, one for the table and one for the tariff code.
        /// </summary>
        private QueryParamsAv GetQueryParamsTarifasConvencional(int codigoTabela, string codigoTarifa)
        {
            return new QueryParamsAv
            {
                Fields = new List<string>
                {
                    "TusdGFiobTipoII",
                    "TusdGFiobTipoI",
                    "LiquidaFpIcmsGd",
                    "LiquidaFpIcmsNormal",                    
                    "LiquidaIntIcmsGd",
                    "LiquidaIntIcmsNormal",                    
                    "LiquidaNpICMSGd",
                    "LiquidaNpICMSNormal",
                    "Liquida5IcmsGd",
                    "Liquida5IcmsNormal",
                    "Liquida4IcmsGd",
                    "Liquida4IcmsNormal",
                    "Liquida3IcmsGd",
                    "Liquida3IcmsNormal",
                    "Liquida2IcmsGd",
                    "Liquida2IcmsNormal",
                    "Liquida1IcmsGd",
                    "Liquida1IcmsNormal",
                    "LiquidaIcmsUfer",
                    "LiquidaIcmsGd",
                    "LiquidaIcmsNormal",
                    "DemandaCompl",
                    "DemandaFioB",
                    "EnergiaIntTusdCompl",
                    "EnergiaIntTusdFioB",
                    "EnergiaNpTusdCompl",
                    "EnergiaNpTusdFioB",
                    "EnergiaFpTusdCompl",
                    "EnergiaFpTusdFioB",
                    "EnergiaTusdAbraceFioB",
                    "EnergiaTusdAbraceCompl",
                    "Preco5TusdCompl",
                    "Preco5TusdFioB",
                    "Preco4TusdCompl",
                    "Preco4TusdFioB",
                    "Preco3TusdCompl",
                    "Preco3TusdFioB",
                    "Preco2TusdCompl",
                    "Preco2TusdFioB",
                    "Preco1TusdCompl",
                    "Preco1TusdFioB",
                    "EnergiaTusdCompl",
                    "EnergiaTusdFioB",
                    "EnergiaIntTeEncargos",
                    "EnergiaIntTeEnergia",
                    "EnergiaNpTeEncargos",
                    "EnergiaNpTeEnergia",
                    "EnergiaFpTeEncargos",
                    "EnergiaFpTeEnergia",
                    "EnergiaTeAbraceEncargos",
                    "EnergiaTeAbraceEnergia",
                    "Preco5TeEncargos",
                    "Preco5TeEnergia",
                    "Preco4TeEncargos",
                    "Preco4TeEnergia",
                    "Preco3TeEncargos",
                    "Preco3TeEnergia",
                    "Preco2TeEncargos",
                    "Preco2TeEnergia",
                    "Preco1TeEncargos",
                    "Preco1TeEnergia",
                    "EnergiaTeEncargos",
                    "EnergiaTeEnergia",
                    "EnergiaIntTusd",
                    "EnergiaIntTe",
                    "EnergiaInt",
                    "EnergiaNpTusd",
                    "EnergiaNpTe",
                    "EnergiaNp",
                    "EnergiaFpTusd",
                    "EnergiaFpTe",
                    "EnergiaFp",
                    "PercDescEnergiaAbrace",
                    "EnergiaTeAbrace",
                    "EnergiaTusdAbrace",
                    "EnergiaAbrace",
                    "Bandeira",
                    "Preco5Tusd",
                    "Preco5Te",
                    "Preco4Tusd",
                    "Preco4Te",
                    "Preco3Tusd",
                    "Preco3Te",
                    "Preco2Tusd",
                    "Preco2Te",
                    "Preco1Tusd",
                    "Preco1Te",
                    "EnergiaTusd",
                    "Preco5",
                    "Faixa5Kwh",
                    "Preco4",
                    "Faixa4Kwh",
                    "Preco3",
                    "Faixa3Kwh",
                    "Preco2",
                    "Faixa2Kwh",
                    "Preco1",
                    "Faixa1Kwh",
                    "NumFaixas",
                    "EnergiaTe",
                    "Demanda",
                    "Energia",
                    "CodigoTarifa",
                    "LiquidaResIcmsNormal",
                    "LiquidaResIcmsGd",
                    "LiquidaFpResIcmsNormal",
                    "LiquidaFpResIcmsGd"
                },
                Filters = new List<QueryParamsFilter> {
                    new QueryParamsFilter {
                        // Filtering on Id with the table code assumes the table identifier of the
                        // tariff rows is exposed under the property Id.
                        Property = "Id",
                        Operator = "equal",
                        Value          = codigoTabela
                    },
                    new QueryParamsFilter {
                        Property = "CodigoTarifa",
                        Operator = "equal",
                        Value          = codigoTarifa
                    }
                }
            };
        }

        /// <summary>
        /// Produces one DTO per row of each flag, in green, yellow, red order, and only for the
        /// conventional modality; any other modality returns an empty list. Each new DTO here
        /// writes through its flag property, so those properties must be initialised by the DTO
        /// itself.
        /// </summary>
        public List<RetTarifasBandeirasDTO> MontaDadosTarifasBandeiras3(Uc uc, List<TarifasConvencional> tarifasConv)
        {
            // Starts empty and is returned unchanged when the modality is not conventional.
            var tarifasBandeiras = new List<RetTarifasBandeirasDTO>();

            if (uc.Modalidade == EnumModalidadeTarifa.Convencional)
            {
                // Rows whose flag is neither green, yellow nor red match none of the three filters
                // and produce no DTO.
                var verde = tarifasConv.Where(x => x.Bandeira == EnumBandeira.Verde).ToList();
                foreach (var item in verde)
                {
                    // Each DTO carries the values of one flag only. The other two flag properties
                    // keep whatever the DTO constructor gives them.
                    var verdeTarifaDTO = new RetTarifasBandeirasDTO();

                    // Energia, EnergiaTe and EnergiaTusd map to TarifaAplicada, ValorTe and
                    // ValorTusd, the same mapping used by BuscarTarifasConvBandeiras.
                    verdeTarifaDTO.RetTarifasBandeiraVerde.TarifaAplicada = item.Energia;
                    verdeTarifaDTO.RetTarifasBandeiraVerde.ValorTe = item.EnergiaTe;
                    verdeTarifaDTO.RetTarifasBandeiraVerde.ValorTusd = item.EnergiaTusd;

                    tarifasBandeiras.Add(verdeTarifaDTO);
                }

                // All yellow DTOs follow all green ones regardless of their order in the input
                // list; for example, rows red, green, yellow come out as green, yellow, red.
                var amarelo = tarifasConv.Where(x => x.Bandeira == EnumBandeira.Amarela).ToList();
                foreach (var item in amarelo)
                {
                    var amareloTarifaDTO = new RetTarifasBandeirasDTO();

                    amareloTarifaDTO.RetTarifasBandeiraAmarela.TarifaAplicada = item.Energia;
                    amareloTarifaDTO.RetTarifasBandeiraAmarela.ValorTe = item.EnergiaTe;
                    amareloTarifaDTO.RetTarifasBandeiraAmarela.ValorTusd = item.EnergiaTusd;

                    tarifasBandeiras.Add(amareloTarifaDTO);
                }

                var vermelha = tarifasConv.Where(x => x.Bandeira == EnumBandeira.Vermelha).ToList();
                foreach (var item in vermelha)
                {
                    var vermelhoTarifaDTO = new RetTarifasBandeirasDTO();

                    vermelhoTarifaDTO.RetTarifasBandeiraVermelha.TarifaAplicada = item.Energia;
                    vermelhoTarifaDTO.RetTarifasBandeiraVermelha.ValorTe = item.EnergiaTe;
                    vermelhoTarifaDTO.RetTarifasBandeiraVermelha.ValorTusd = item.EnergiaTusd;

                    tarifasBandeiras.Add(vermelhoTarifaDTO);
                }
            }
            return tarifasBandeiras;
        }

        /// <summary>
        /// Builds the result for one unit. The three flag objects are always created first so that
        /// the fillers below and AtualizaBandeiraVigente can write into them without null checks.
        /// Group B units pick among banded, conventional and time-of-use rows; other groups go by
        /// captive or free supply.
        /// </summary>
        public RetTarifasBandeirasDTO MontaDadosTarifasBandeiras(Uc uc, List<TarifasConvencional> tarifasConv, int codigoTabela)
        {
            // Empty flag objects, so any flag that gets no row keeps the defaults of its type.
            var retVerde = new RetTarifasBandeiraVerde { };
            var retAmarela = new RetTarifasBandeiraAmarela { };
            var retVermelha = new RetTarifasBandeiraVermelha { };

            var tarifasBandeiras = new RetTarifasBandeirasDTO
            {
                RetTarifasBandeiraVerde = retVerde,
                RetTarifasBandeiraAmarela = retAmarela,
                RetTarifasBandeiraVermelha = retVermelha
            };

            // No other line in this class writes this flag.
            tarifasBandeiras.PossuiDescIrrigante = false;

            // Equals throws when Grupo is null; any value other than "B" falls to the other-group
            // branch.
            if (uc.Grupo.Equals(EnumGrupo.Baixa))
            {
                // Same condition as the tariff code override in BuscarTarifasBandeiras. For
                // example, class 1 with subclass 2 takes the banded path, while class 1 with
                // subclass 1 goes on to the modality test.
                if (uc.CodigoClasse == 1 && uc.CodigoSubclasse > 1)
                {
                    // The DTO is passed by ref, but the fillers only write into its existing flag
                    // objects and keep the same instance.
                    BuscarTarifasBaixaRendaBandeiras(tarifasConv, ref tarifasBandeiras);
                }
                else
                {
                    if (uc.Modalidade == EnumModalidadeTarifa.Convencional)
                    {
                        // Any other modality, including values not named here, goes to the
                        // time-of-use filler below.
                        BuscarTarifasConvBandeiras(tarifasConv, ref tarifasBandeiras);
                    }
                    else
                    {
                        BuscarTarifasBrancaBandeiras(tarifasConv, ref tarifasBandeiras);
                    }
                }
            }
            else
            {
                // Captive units are priced here; every other TipoUcLivre value is treated as free
                // supply and reads uc.UcLivre, which must then be set.
                if (uc.TipoUcLivre == EnumTipoUcLivre.Nao)
                {
                    if (uc.ContratoEnergiaEspecial != EnumContratoEnergiaEspecial.Nao)
                    {
                        // The special-contract service gets the unit and table code, not the rows
                        // already fetched, so those rows go unused on this branch.
                        _aplicTarifasEspecial.BuscarTarifasAtEspecial(uc, codigoTabela, ref tarifasBandeiras);
                    }
                    else
                    {
                        // "C" uses the conventional rows already fetched, "V" delegates to the
                        // green-modality service, and any other value, including null, goes to the
                        // blue-modality service.
                        if (uc.LeituraSazonal == EnumLeituraSazonal.Convencional)
                        {
                            // Only this branch for other groups uses the conventional rows fetched
                            // earlier.
                            BuscarTarifasAtConvBandeiras(tarifasConv, ref tarifasBandeiras);
                        }
                        else if (uc.LeituraSazonal == EnumLeituraSazonal.Verde)
                        {
                            // The green and blue services, like the special one, fill the same
                            // flag objects from their own data.
                            _aplicTarifasVerde.BuscarTarifasAtVerdeBandeiras(uc, codigoTabela, ref tarifasBandeiras);
                        }
                        else
                        {
                            _aplicTarifasAzul.BuscarTarifasAtAzulBandeiras(uc, codigoTabela, ref tarifasBandeiras);
                        }
                    }

                    // The irrigation step runs after the base tariffs so it can add to the values
                    // just filled, whatever path was chosen above.
                    if (uc.EnergiaIrrigacao != EnumEnergiaIrrigacao.Nao)
                    {
                        // Irrigation is checked for every captive unit, including those with a
                        // special contract.
                        _aplicTarifasIrrigacao.BuscarTarifasAtIrrigacao(uc, codigoTabela, ref tarifasBandeiras);
                    }
                }
                else
                {
                    // Type "L" goes to free consumption; any other type is handled as free TUSD
                    // from distribution companies.
                    if (uc.UcLivre.Tipo == EnumTipoFormaUcLivre.Livre)
                    {
                        // Free-supply units skip the irrigation step entirely.
                        _aplicTarifasConsumoLivre.BuscarTarifasAtConsumoLivre(uc, codigoTabela, ref tarifasBandeiras);
                    }
                    else
                    {
                        // Any form type other than free, including one added later to the enum,
                        // lands here.
                        _aplicTarifasLivreTusd.BuscarTarifasAtLivreConcessionarias(uc, codigoTabela, ref tarifasBandeiras);
                    }
                }
            }

            // Must run after every filler so the flag in force is marked on the final objects.
            AtualizaBandeiraVigente(ref tarifasBandeiras);
            
            // The same instance that was created above, now filled and with the flag in force
            // marked.
            return tarifasBandeiras;
        }

        /// <summary>
        /// Copies energy, TE and TUSD values per flag. When several rows share a flag the last one
        /// wins; a flag with no row keeps its defaults. Rows with other flags are ignored.
        /// </summary>
        public void BuscarTarifasConvBandeiras(List<TarifasConvencional> tarifasConv, ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            // Each row overwrites the values of its flag. For example, two green rows with Energia
            // 0.50 and then 0.60 leave TarifaAplicada on green at 0.60.
            foreach (TarifasConvencional item in tarifasConv)
            {
                switch (item.Bandeira)
                {
                    case EnumBandeira.Verde:
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicada = item.Energia;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTe = item.EnergiaTe;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusd = item.EnergiaTusd;
                        break;

                    case EnumBandeira.Amarela:
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicada = item.Energia;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTe = item.EnergiaTe;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusd = item.EnergiaTusd;
                        break;

                    case EnumBandeira.Vermelha:
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicada = item.Energia;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTe = item.EnergiaTe;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusd = item.EnergiaTusd;
                        break;
                    default:
                        break;
                }
            }
            // Set after the loop, so it is assigned even when the list is empty and all flags keep
            // their defaults.
            tarifasBandeiras.TipoPreco = EnumTipoPrecoTarifas.ConvencionalBt;
        }

        /// <summary>
        /// Same per-flag copy as the conventional path, plus peak, off-peak and intermediate values
        /// for the time-of-use modality; a repeated flag is overwritten by its last row.
        /// </summary>
        public void BuscarTarifasBrancaBandeiras(List<TarifasConvencional> tarifasConv, ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            // Rows are applied in list order with the same last-row-wins rule as the conventional
            // filler.
            foreach (TarifasConvencional item in tarifasConv)
            {
                switch (item.Bandeira)
                {
                    case EnumBandeira.Verde:
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicada = item.Energia;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTe = item.EnergiaTe;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusd = item.EnergiaTusd;
                        // The Np columns map to the Ponta fields, Fp to ForaPonta, and Int to
                        // Intermediario, each as a TE, TUSD and applied-tariff triple.
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTePonta = item.EnergiaNpTe;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusdPonta = item.EnergiaNpTusd;
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicadaPonta = item.EnergiaNp;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTeForaPonta = item.EnergiaFpTe;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusdForaPonta = item.EnergiaFpTusd;
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicadaForaPonta = item.EnergiaFp;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTeIntermediario = item.EnergiaIntTe;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusdIntermediario = item.EnergiaIntTusd;
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicadaIntermediario = item.EnergiaInt;
                        break;

                    case EnumBandeira.Amarela:
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicada = item.Energia;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTe = item.EnergiaTe;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusd = item.EnergiaTusd;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTePonta = item.EnergiaNpTe;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusdPonta = item.EnergiaNpTusd;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicadaPonta = item.EnergiaNp;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTeForaPonta = item.EnergiaFpTe;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusdForaPonta = item.EnergiaFpTusd;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicadaForaPonta = item.EnergiaFp;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTeIntermediario = item.EnergiaIntTe;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusdIntermediario = item.EnergiaIntTusd;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicadaIntermediario = item.EnergiaInt;
                        break;

                    case EnumBandeira.Vermelha:
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicada = item.Energia;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTe = item.EnergiaTe;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusd = item.EnergiaTusd;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTePonta = item.EnergiaNpTe;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusdPonta = item.EnergiaNpTusd;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicadaPonta = item.EnergiaNp;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTeForaPonta = item.EnergiaFpTe;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusdForaPonta = item.EnergiaFpTusd;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicadaForaPonta = item.EnergiaFp;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTeIntermediario = item.EnergiaIntTe;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusdIntermediario = item.EnergiaIntTusd;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicadaIntermediario = item.EnergiaInt;
                        break;
                    default:
                        break;
                }
            }
            // Marks the result as time-of-use pricing whatever rows were found.
            tarifasBandeiras.TipoPreco = EnumTipoPrecoTarifas.TarifaBranca;
        }

        /// <summary>
        /// Adds the first three price bands to the base values; the query also fetches bands 4 and
        /// 5 and band limits, but only bands 1 to 3 reach the result here.
        /// </summary>
        public void BuscarTarifasBaixaRendaBandeiras(List<TarifasConvencional> tarifasConv, ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            // Applies rows in list order; a later row of the same flag overwrites every band it
            // sets.
            foreach (TarifasConvencional item in tarifasConv)
            {
                switch (item.Bandeira)
                {
                    case EnumBandeira.Verde:
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicada = item.Energia;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTe = item.EnergiaTe;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusd = item.EnergiaTusd;
                        // Band n takes Preco{n}Te, Preco{n}Tusd and Preco{n} into ValorTeFx{n},
                        // ValorTusdFx{n} and TarifaAplicadaFx{n}, for n from 1 to 3.
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTeFx1 = item.Preco1Te;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusdFx1 = item.Preco1Tusd;
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicadaFx1 = item.Preco1;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTeFx2 = item.Preco2Te;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusdFx2 = item.Preco2Tusd;
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicadaFx2 = item.Preco2;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTeFx3 = item.Preco3Te;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusdFx3 = item.Preco3Tusd;
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicadaFx3 = item.Preco3;
                        break;

                    case EnumBandeira.Amarela:
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicada = item.Energia;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTe = item.EnergiaTe;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusd = item.EnergiaTusd;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTeFx1 = item.Preco1Te;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusdFx1 = item.Preco1Tusd;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicadaFx1 = item.Preco1;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTeFx2 = item.Preco2Te;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusdFx2 = item.Preco2Tusd;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicadaFx2 = item.Preco2;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTeFx3 = item.Preco3Te;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusdFx3 = item.Preco3Tusd;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicadaFx3 = item.Preco3;
                        break;

                    case EnumBandeira.Vermelha:
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicada = item.Energia;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTe = item.EnergiaTe;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusd = item.EnergiaTusd;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTeFx1 = item.Preco1Te;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusdFx1 = item.Preco1Tusd;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicadaFx1 = item.Preco1;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTeFx2 = item.Preco2Te;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusdFx2 = item.Preco2Tusd;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicadaFx2 = item.Preco2;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTeFx3 = item.Preco3Te;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusdFx3 = item.Preco3Tusd;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicadaFx3 = item.Preco3;
                        break;
                    default:
                        break;
                }
            }
            // Marks the result as banded pricing, even if no row matched a flag.
            tarifasBandeiras.TipoPreco = EnumTipoPrecoTarifas.BaixaRenda;
        }

        /// <summary>
        /// Like the conventional path but also copies Demanda, which only this path for other
        /// groups reports.
        /// </summary>
        public void BuscarTarifasAtConvBandeiras(List<TarifasConvencional> tarifasConv, ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            // Rows are applied in list order; the last row of each flag wins.
            foreach (TarifasConvencional item in tarifasConv)
            {
                switch (item.Bandeira)
                {
                    case EnumBandeira.Verde:
                        tarifasBandeiras.RetTarifasBandeiraVerde.TarifaAplicada = item.Energia;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTe = item.EnergiaTe;
                        tarifasBandeiras.RetTarifasBandeiraVerde.ValorTusd = item.EnergiaTusd;
                        // Demanda is copied alongside the energy values so the result also shows
                        // the demand charge of each flag.
                        tarifasBandeiras.RetTarifasBandeiraVerde.Demanda = item.Demanda;
                        break;

                    case EnumBandeira.Amarela:
                        tarifasBandeiras.RetTarifasBandeiraAmarela.TarifaAplicada = item.Energia;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTe = item.EnergiaTe;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.ValorTusd = item.EnergiaTusd;
                        tarifasBandeiras.RetTarifasBandeiraAmarela.Demanda = item.Demanda;
                        break;

                    case EnumBandeira.Vermelha:
                        tarifasBandeiras.RetTarifasBandeiraVermelha.TarifaAplicada = item.Energia;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTe = item.EnergiaTe;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.ValorTusd = item.EnergiaTusd;
                        tarifasBandeiras.RetTarifasBandeiraVermelha.Demanda = item.Demanda;
                        break;
                    default:
                        break;
                }
            }
            // Set after the loop, whatever the rows contained.
            tarifasBandeiras.TipoPreco = EnumTipoPrecoTarifas.ConvencionalAt;
        }

        /// <summary>
        /// All three flags are cleared first so exactly one ends marked, even when the DTO was
        /// filled before. A closing flag outside green, yellow and red falls back to green.
        /// </summary>
        public void AtualizaBandeiraVigente(ref RetTarifasBandeirasDTO tarifasBandeiras)
        {
            // Clearing first also undoes any mark a delegated service may have set while filling.
            tarifasBandeiras.RetTarifasBandeiraVerde.VigenciaNaCompetencia = false;
            tarifasBandeiras.RetTarifasBandeiraAmarela.VigenciaNaCompetencia = false;
            tarifasBandeiras.RetTarifasBandeiraVermelha.VigenciaNaCompetencia = false;

            // The billing closing read here decides which flag is in force, independent of the
            // tariff table chosen.
            var fechamento = _aplicFechamentoFaturamento.BuscarFechamentoFaturamento();

            // For example, a closing with the yellow flag leaves only yellow marked, and green and
            // red stay false.
            switch (fechamento.Bandeira)
            {
                case EnumBandeira.Verde:
                    tarifasBandeiras.RetTarifasBandeiraVerde.VigenciaNaCompetencia = true;
                    break;
                case EnumBandeira.Amarela:
                    tarifasBandeiras.RetTarifasBandeiraAmarela.VigenciaNaCompetencia = true;
                    break;
                case EnumBandeira.Vermelha:
                    tarifasBandeiras.RetTarifasBandeiraVermelha.VigenciaNaCompetencia = true;
                    break;
                default:
                    // The fallback ensures a flag is always marked, even for a closing flag value
                    // outside the three handled here.
                    tarifasBandeiras.RetTarifasBandeiraVerde.VigenciaNaCompetencia = true;
                    break;
            }
        }

        /// <summary>
        /// Checks whether an enquiry record for this unit and consumer already exists under the
        /// given parent protocol. The consumer and unit codes come from the loaded unit and the
        /// request.
        /// </summary>
        private bool ExisteAtendimentoTaxasTarifas(int protocoloPai, long codigoUc, int codigoConsumidor)
        {
            // The lookup goes through the comercial helper, while the record itself is posted
            // through the agencia virtual helper in BuscarTarifasBandeiras.
            var httpE2 = new HttpHelperE2Comercial(_context, _configuracao);
            // The query names six columns, but only the number of rows returned is used.
            var url = httpE2.MontaUrlE2Comercial("Atendimento", "Listar");
            var query = new QueryParamsAv
            {
                Fields = new List<string>
                {
                    "Id",
                    "CodigoAtendimentoPai",
                    "Descricao",
                    "CodigoTipologia",
                    "CodigoConsumidor",
                    "CodigoUc",
                },
                Filters = new List<QueryParamsFilter> {
                    new QueryParamsFilter {
                        // Every filter is joined with And, so a record matches only when parent
                        // protocol, description text, tipology, consumer and unit all agree; the
                        // text and tipology must match what BuscarTarifasBandeiras writes.
                        Property = "CodigoAtendimentoPai",
                        Operator = "equal",
                        Value = protocoloPai,
                        And = true
                    },                    
                    new QueryParamsFilter {
                        Property = "Descricao",
                        Operator = "containsall",
                        Value = "taxas e tarifas",
                        And = true
                    },
                    new QueryParamsFilter
                    {
                        Property = "CodigoTipologia",
                        Operator = "equal",
                        Value = 10106,
                        And = true
                    },
                    new QueryParamsFilter
                    {
                        Property = "CodigoConsumidor",
                        Operator = "equal",
                        Value = codigoConsumidor,
                        And = true
                    },
                    new QueryParamsFilter {
                        Property = "CodigoUc",
                        Operator = "equal",
                        Value = codigoUc,
                        And=true
                    }
                }
            };
            // True when at least one matching service record exists; an empty list means the
            // enquiry has not been recorded yet.
            return httpE2.PostAsync<UseHttpResponse<List<ExisteAtendimentoTaxasTarifasDTO>>, QueryParamsAv>(url, query).Content.Count() > 0;
        }

    }
}
