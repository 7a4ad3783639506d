/*
 * Handles a user's request to add a consumer unit to their account, and checks whether a unit's
 * consumer registration matches a given value. The add path opens a service protocol, posts the
 * request record and then posts its attachments, with both posts tied to the protocol's Id. The
 * check first rejects units already listed in the caller's token and then asks the commercial
 * service for the unit's consumer registration. The user's Id, parent protocol and unit list are
 * read from the request's token through DadosTokenHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicCrmUcAdd : IAplicCrmUcAdd
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicCrmSolicitacoes _aplicCrmSolicitacoes;
        private readonly IAplicProtocolo _aplicProtocolo;
        private readonly IAplicConsumidor _aplicConsumidor;
        private readonly IAplicUsuarios _aplicUsuarios;

        public AplicCrmUcAdd(IConfiguration configuracao, IHttpContextAccessor context, IAplicCrmSolicitacoes aplicCrmSolicitacoes, IAplicProtocolo aplicProtocolo, IAplicConsumidor aplicConsumidor, IAplicUsuarios aplicUsuarios)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicCrmSolicitacoes = aplicCrmSolicitacoes;
            _aplicProtocolo = aplicProtocolo;
            _aplicConsumidor = aplicConsumidor;
            _aplicUsuarios = aplicUsuarios;
        }

        public void AdicionarUcAddd(AdicionarUcAdd dto)
        {
            // The protocol is opened before anything is posted because its Id becomes
            // CodigoAtendimento on both the request record and the attachment batch; the parent
            // protocol code read from the token is passed along as its parent.
            var codigoProtocoloPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();
            var protocoloDto = _aplicProtocolo.IniciaProtocolo(Dominio.Infra.EnumTipoAtendWeb.Servicos, codigoProtocoloPai);
            
            var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            
            var codigoUsuario = DadosTokenHelper.Dados().RecuperarId();
            var inscricaoUsuario = _aplicUsuarios.BuscarInscricaoUsuario();
            
            // The record starts in status Salvo with a local-time stamp, and the analysis field is
            // set to a fixed label rather than a person's name.
            var crmUcAdd = new CrmUcAdd
            {
                CodigoUsuario = codigoUsuario,
                CodigoAtendimento = protocoloDto.Id,
                CodigoUcAdd = dto.CodigoUcAdd,
                InscricaoUcAdd = dto.InscricaoUcAdd,
                InscricaoUsuario = inscricaoUsuario,
                Observacao = dto.Observacao,
                Status = Dominio.Infra.EnumStatusAtendWeb.Salvo,
                DataHora = DateTime.Now,
                UsuarioAnalise = "AGENCIA VIRTUAL",
                FoneCelular = dto.FoneCelular,
                NomeRequerente = dto.NomeRequerente
            };
            
            var url = helper.MontaUrlE2AgenciaVirtual("CrmUcAdd", "InserirCrmUcAdd");
            // The response of this post is not read, and the attachment post below uses the same
            // protocol Id.
            helper.PostAsync<UseHttpResponse<object>, CrmUcAdd>(url, crmUcAdd);
            
            var codigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario();
            
            url = helper.MontaUrlE2AgenciaVirtual("CrmUcAdd", "AdcionarCrmUcAddAnexos");
            var addArquivoDto = new AdcionarCrmUcAddAnexosDTO
            {
                CodigoAtendimento = protocoloDto.Id,
                CodigoConsumidor = codigoConsumidor,
                ListaAnexos = dto.ListaAnexos
            };
            helper.PostAsync<UseHttpResponse<object>, AdcionarCrmUcAddAnexosDTO>(url, addArquivoDto);
        }
        
        public bool ValidaInscricaoUc(string inscricao, long codigoUc)
        {
            var ucsDoUsuario = DadosTokenHelper.Dados().RecuperarUCs();
            // A unit already in the caller's token throws instead of returning false, so callers
            // receive this case as an error rather than as a mismatch.
            if (ucsDoUsuario.Contains(codigoUc))
                throw new Exception("Essa unidade consumidora já pertence ao usuario!");
            
            var helper = new HttpHelperE2Comercial(_context, _configuracao);
            var url = helper.MontaUrlE2Comercial("Uc", "Listar");
            
            // Only the consumer's registration is requested, filtered by the unit Id.
            var queryParams = new QueryParamsAv
            {
                Fields = new List<string>
                {
                    "Consumidor.Inscricao"
                },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter {Property = "Id", Operator = "equal", Value = codigoUc}
                }
            };
            
            var uc = helper.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(url, queryParams).Content.FirstOrDefault();
            // When no unit has that Id, the method returns false.
            if (uc == null) return false;
            
            // This Equals is an ordinal, case-sensitive string comparison, so "0123" does not
            // match "123".
            return uc.Consumidor.Inscricao.Equals(inscricao);
        }
    }
}
