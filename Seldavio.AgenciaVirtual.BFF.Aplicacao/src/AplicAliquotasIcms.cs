/*
 * Lists ICMS rates per consumer class from the E2Comercial "AliquotasIcms/Listar" endpoint. Only
 * records whose Subclasse.Id equals -1 are requested. Each record becomes a RetAliquotasDTO with
 * its band rates ordered according to how many bands the class has.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.E2.Com.Aplicacao;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicAliquotasIcms : IAplicAliquotasIcms
    {

        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;

        public AplicAliquotasIcms(IConfiguration configuracao,
                            IHttpContextAccessor context)
        {
            _configuracao = configuracao;
            _context = context;
        }

        public List<RetAliquotasDTO> BuscarTodasAliquotasIcms()
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var propertyNameController = "AliquotasIcms";
            var propertyNameAction = "Listar";
            var urlConcatenada = httpHelper.MontaUrlE2Comercial(propertyNameController, propertyNameAction);
            var queryParams = new QueryParamsAv
            {
                Fields = new List<string>
                    {
                        "AliquotaF2",
                        "Faixa1IcmsKwh",
                        "NumFaixas",
                        "Classe.Nome",
                        "AliquotaF1"
                    },
                    Filters = new List<QueryParamsFilter>
                    {
                        new QueryParamsFilter
                        {
                            // The filter asks the remote side for records whose Subclasse.Id
                            // equals -1; the literal is sent as it stands.
                            Property = "Subclasse.Id",
                            Operator = "equal",
                            Value = -1
                        }
                    }
            };
            var retorno = httpHelper.PostAsync<UseHttpResponse<List<AliquotasIcms>>, QueryParamsAv>(urlConcatenada, queryParams);

            // When NumFaixas is above 1 the two band rates swap places. With NumFaixas 2,
            // AliquotaF1 0.12 and AliquotaF2 0.25, the result is AliquotaFaixa1 0.25 and
            // AliquotaFaixa2 0.12; with NumFaixas 1 they map directly. Every item must have a
            // non-null Classe.
            return retorno.Content.ToList().Select(item => new RetAliquotasDTO()
            {
                NomeClasse = item.Classe.Nome,
                NumeroFaixas = item.NumFaixas,
                FaixaKwh1 = item.Faixa1IcmsKwh,
                AliquotaFaixa1 = item.NumFaixas > 1 ? item.AliquotaF2 : item.AliquotaF1,
                AliquotaFaixa2 = item.NumFaixas > 1 ? item.AliquotaF1 : item.AliquotaF2
            }).ToList();
        }

    }
}
