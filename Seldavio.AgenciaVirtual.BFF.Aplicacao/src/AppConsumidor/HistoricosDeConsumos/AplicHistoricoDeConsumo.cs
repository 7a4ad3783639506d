/*
 * Fetches a unit's consumption history from the virtual-agency backend and regroups the flat
 * monthly list into one entry per year. RecuperarHistoricoDeConsumo builds a GET URL from the year
 * count and the unit and consumer codes, then reads the Content of the wrapped response. It groups
 * the rows by their Ano string and maps each row to a month entry with a culture-based month name.
 * HistoricoDeConsumoDTO is the shape received, while HistoricoConsumoAnoDTO and
 * HistoricoConsumoMes are the shape returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.HistoricosDeConsumos
{
 public class AplicHistoricoDeConsumo : IAplicHistoricoDeConsumo
  {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicHistoricoDeConsumo(IConfiguration configuracao, IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        public List<HistoricoConsumoAnoDTO> RecuperarHistoricoDeConsumo(int qtdAnos, long codigoUc, int codigoConsumidor)
        {
            try
            {
                var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
                var baseUrl = httpHelper.MontaUrlE2AgenciaVirtual("HistoricoConsumo", "GetHistoricoDeConsumo");

                var parametros = "?qtdAnos=" + qtdAnos.ToString() + "&codigoUc=" + codigoUc.ToString() + "&codigoConsumidor=" + codigoConsumidor.ToString();

                var listaHistoricoConsumo = httpHelper.GetAsync<UseHttpResponse<List<HistoricoDeConsumoDTO>>>(baseUrl + parametros).Content.ToList();
                
                // Groups keep the order in which each Ano first appears in the response, and rows
                // inside a group keep response order; nothing is sorted here.
                var retorno = listaHistoricoConsumo.GroupBy(x => x.Ano).Select(g => new HistoricoConsumoAnoDTO()
                {
                    Ano = g.Key.Split('/')[1],
                    HistoricoConsumoMes = g.Select(item => new HistoricoConsumoMes()
                    {
                        Competencia = item.Competencia,
                        Nome = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(item.Competencia.Month).ToLower(),
                        KwhReal = (int?)item.KwhReal,
                        LeituraLida = (decimal?)item.LeituraLida
                    }).ToList()
                }).ToList();

                return retorno;
            }
            catch (Exception)
            {
                // Any failure is replaced by this one message and the original exception is
                // dropped, whether it came from the request, the split or a cast, so callers
                // cannot tell the causes apart.
                throw new Exception("Não contém dados da UC para o período informado.");
            }
          
        }
    }


//======= DTOs
public class HistoricoDeConsumoDTO
    {
        public string Ano { get; set; }
        public DateTime Competencia { get; set; }
        public decimal? KwhReal { get; set; }
        public double? LeituraLida { get; set; }
    }

    public class HistoricoConsumoAnoDTO
    {
        public string Ano { get; set; }
        public List<HistoricoConsumoMes> HistoricoConsumoMes { get; set; }
    }

    public class HistoricoConsumoMes
    {
        public DateTime Competencia { get; set; }
        public string Nome { get; set; }
        public int? KwhReal { get; set; }
        public decimal? LeituraLida { get; set; }
    }
}
