/*
 * Saves a customer's self-reading of the meter for a consumer unit as a pending record. It then
 * fetches the record's Id by the attendance code that came in the request. Unlike the change
 * flows, it opens no protocol: the caller must supply an existing CodigoAtendimento. The logged-in
 * user's registration number is looked up through IAplicUsuarios and stored with the reading.
 * Exceptions are not caught here and reach the caller.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicCrmUcAutoleitura : IAplicCrmUcAutoleitura
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicUsuarios _usuarios;

        public AplicCrmUcAutoleitura(IConfiguration configuracao, IHttpContextAccessor context, IAplicUsuarios usuarios)
        {
            _configuracao = configuracao;
            _context = context;
            _usuarios = usuarios;
        }

        public CrmUcAutoleitura SalvarCrmUcAutoleitura(SalvarCrmUcAutoleituraDTO dto)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);



            // The registration comes from the current user, not from the DTO, so the saved reading
            // is tied to whoever is logged in.
            var inscricao = _usuarios.BuscarInscricaoUsuario();

            var urlBase = httpHelper.MontaUrlE2Comercial("CrmUcAutoleitura", "Salvar");
            // LeituraKvarh is always sent as 0. AnoMes and DataHora both take the current local
            // time, while DataLeitura is the date the caller supplied. The energy and generation
            // readings are copied from the DTO unchanged.
            var crmUcAutoleitura = new CrmUcAutoleitura
            {
                Id = 0,
                UsuarioAnalise = " ",
                Fone = dto.Fone,
                Status = EnumStatusAtendWeb.Pendente,
                CodigoAtendimento = dto.CodigoAtendimento,
                LeituraKvarh = 0,
                LeituraKwh = dto.LeituraKwh,
                AnoMes = DateTime.Now,
                CodigoUc = dto.CodigoUc,
                CodigoAtendWeb = null,
                CodigoLogin = null,
                DataHora = DateTime.Now,
                DataLeitura = dto.DataLeitura,
                LeituraKwhNp = dto.LeituraKwhNp,
                LeituraKwhInt = dto.LeituraKwhInt,
                LeituraKwhFp = dto.LeituraKwhFp,
                LeituraKwhIrrig = dto.LeituraKwhIrrig,
                LeituraGeracaoC1 = dto.LeituraGeracaoC1,
                LeituraGeracaoC2 = dto.LeituraGeracaoC2,
                LeituraGeracaoC3 = dto.LeituraGeracaoC3,
                LeituraGeracaoC4 = dto.LeituraGeracaoC4,
                Inscricao = inscricao
            };

            // The save response is not read. The Id is obtained by the listing below.
            httpHelper.PostAsync<UseHttpResponse<object>, CrmUcAutoleitura>(urlBase, crmUcAutoleitura);

            var urlBase2 = httpHelper.MontaUrlE2Comercial("CrmUcAutoleitura", "Listar");
            var paramsAv = new QueryParamsAv
            {
                Fields = new List<string> { "Id" },
                Filters = new List<QueryParamsFilter> {
                    new QueryParamsFilter
                    {
                        // Only Id is requested. If several readings share this attendance code the
                        // first returned is used, and if none is found the method returns null to
                        // the caller.
                        Property = "CodigoAtendimento", Operator ="equal", Value = dto.CodigoAtendimento
                    }
                }
            };
            return httpHelper.PostAsync<UseHttpResponse<List<CrmUcAutoleitura>>, QueryParamsAv>(urlBase2, paramsAv).Content.ToList().FirstOrDefault();
        }
    }
}
