/*
 * Lists the billable services shown in the virtual agency by querying the remote Itens listing and
 * turning each item into per-phase tariffs. BuscarServicosCobraveis builds the filtered query and
 * posts it, then hands the returned items to MontaDadosServicosCobraveis. That method also reads
 * the TarifaFiscal parameter through the injected IAplicParamComOutrasTar. Fixed-value items copy
 * one value into every tariff, while the others scale their per-phase rates by TarifaFiscal.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;


namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
      public class AplicItens : IAplicItens
      {
            private readonly IConfiguration _configuracao; 
            private readonly IHttpContextAccessor _context;
            private readonly IAplicParamComOutrasTar _aplicParamComOutrasTar;
        public AplicItens(IConfiguration configuracao ,IHttpContextAccessor context,IAplicParamComOutrasTar aplicParamComOutrasTar)
            {
                    _configuracao = configuracao;
                    _context = context;
                           _aplicParamComOutrasTar = aplicParamComOutrasTar;

            }

            public List<RetServicosCobraveis> BuscarServicosCobraveis()
            {
                  var helper = new HttpHelperE2Comercial(_context, _configuracao);
                  string url = helper.MontaUrlE2Comercial("Itens", "Listar");
                  
                  // The server-side filter keeps items with a positive Id that are flagged Sim for
                  // display, whose value form is Fixo or FixoPorFaseEGrupo and whose
                  // classification is Servicos or Convenios. Classificacao is filtered on but not
                  // listed in Fields, so it is never read locally.
                  QueryParamsAv filters = new QueryParamsAv()
                  {
                        Fields = new List<string>() { "Id", "Nome", "TaxaTarFiscalA","TaxaTarFiscalBt","TaxaTarFiscalBb","TaxaTarFiscalBm", "ValorFixo", "ApresentaAv", "FormaValor" },
                        Filters = new List<QueryParamsFilter>()
                        {
                              new QueryParamsFilter()
                              {
                                    Property = "Id",
                                    Operator = "greater",
                                    Value = 0
                              },
                              new QueryParamsFilter()
                              {
                                    Property = "ApresentaAv",
                                    Operator = "equal",
                                    Value = (int)EnumeradoresHelper.EnumSimNao.Sim,
                              },
                              new QueryParamsFilter()
                              {
                                    Property = "FormaValor",
                                    Operator = "in",
                                    Value = new int[]{(int)EnumFormaValor.Fixo,(int)EnumFormaValor.FixoPorFaseEGrupo},
                              },
                              new QueryParamsFilter()
                              {
                                    Property = "Classificacao",
                                    Operator = "in",
                                    Value = new int[]{(int)EnumClassificacao.Servicos,(int)EnumClassificacao.Convenios},
                              }
                  }
                  };

                  // Only the Content of the response wrapper is used; it holds the item list
                  // converted below.
                  var resultHttp = helper.PostAsync<UseHttpResponse<List<Itens>>, QueryParamsAv>(url, filters);

                  return MontaDadosServicosCobraveis(resultHttp.Content);
            }

            /// <summary>
            /// Public, so a caller can convert an item list it already holds. TarifaFiscal is
            /// fetched once per call, before the loop, and shared by every item.
            /// </summary>
            public List<RetServicosCobraveis> MontaDadosServicosCobraveis(List<Itens> listaItens)
            {
                var paramOutrasTarifas = _aplicParamComOutrasTar.BuscarParamComOutrasTar();
                  
                  var listaRet = new List<RetServicosCobraveis>();

                  // Items not flagged Sim are dropped here as well, so lists passed in directly
                  // follow the same rule as the server filter.
                  foreach(var item in listaItens.Where(x => x.ApresentaAv == EnumeradoresHelper.EnumSimNao.Sim).ToList())
                  {
                        var servicoCobravel = new RetServicosCobraveis();
                        
                        servicoCobravel.CodigoItem = item.Id;
                        servicoCobravel.NomeItem = item.Nome;
                        servicoCobravel.TarifaAltaTensao = item.TaxaTarFiscalA;
                        
                        // Only Fixo takes this branch; FixoPorFaseEGrupo and any other form fall
                        // to the rate calculation below. Here all four tariffs become ValorFixo,
                        // including the high-voltage one set just above.
                        if (item.FormaValor == EnumFormaValor.Fixo)
                        {
                              servicoCobravel.TarifaMonofasico = item.ValorFixo;
                              servicoCobravel.TarifaBifasico = item.ValorFixo;
                              servicoCobravel.TarifaTrifasico= item.ValorFixo;
                              servicoCobravel.TarifaAltaTensao = item.ValorFixo;
                        }
                        else
                        {                            
                              // Each rate is read as a percentage of TarifaFiscal. For example,
                              // TaxaTarFiscalBm 50 with TarifaFiscal 200 gives a single-phase
                              // tariff of 50 * 200 / 100 = 100. Bm feeds single-phase, Bb
                              // two-phase, Bt three-phase and A high voltage.
                              servicoCobravel.TarifaMonofasico = (item.TaxaTarFiscalBm * paramOutrasTarifas.TarifaFiscal) / 100;
                              servicoCobravel.TarifaBifasico = (item.TaxaTarFiscalBb * paramOutrasTarifas.TarifaFiscal) / 100;
                              servicoCobravel.TarifaTrifasico = (item.TaxaTarFiscalBt * paramOutrasTarifas.TarifaFiscal) / 100;
                              servicoCobravel.TarifaAltaTensao = (item.TaxaTarFiscalA * paramOutrasTarifas.TarifaFiscal) / 100;
                        }

                        listaRet.Add(servicoCobravel);
                  }
                  return listaRet;
            }
      }
}
