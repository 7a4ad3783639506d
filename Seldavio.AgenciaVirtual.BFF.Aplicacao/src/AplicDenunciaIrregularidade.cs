/*
 * Handles irregularity reports. One method opens an attendance before login and saves the report
 * against it, removing the attendance if the save fails. The other reads a consumer unit's contact
 * and address data so that a logged-in user's report form can be prefilled. The prefill output
 * uses the same names as the save input, CodigoMunicipio, CodigoBairro, Requerente, Fone, Celular
 * and Endereco, and CodigoMunicipio is stored remotely as CodigoRegiao in both directions. Remote
 * access goes through HttpHelperE2Comercial.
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
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicDenunciaIrregularidade : IAplicDenunciaIrregularidade
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicProtocolo _aplicProtocolo;
        private readonly IAplicCrmSolicitacoes _aplicCrmSolicitacoes;
        private readonly IAplicUsuarios _aplicUsuarios;

        public AplicDenunciaIrregularidade(
            IConfiguration configuracao, 
            IHttpContextAccessor context, 
            IAplicProtocolo aplicProtocolo, 
            IAplicCrmSolicitacoes aplicCrmSolicitacoes, 
            IAplicUsuarios aplicUsuarios)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicProtocolo = aplicProtocolo;
            _aplicCrmSolicitacoes = aplicCrmSolicitacoes;
            _aplicUsuarios = aplicUsuarios;
        }

        public Atendimento SalvarDenunciaIrregularidade(GerarDenunciaIrregularidadeDTO dto)
        {
            // The attendance is opened outside the try, so a failure here propagates as is and
            // there is nothing to undo.
            var atendimento = _aplicProtocolo.IniciaProtocoloPaiAntesLogin(EnumTipoAtendWeb.Servicos);

            try
            {
                var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
                var urlBase = httpHelper.MontaUrlE2Comercial("CrmDenunciaIrregularidade", "Salvar");
                // The report's description goes to Observacao and the municipality code to
                // CodigoRegiao. A null Inscricao is replaced by a single space.
                var crmDenunciaIrregularidade = new CrmDenunciaIrregularidade
                {
                    UsuarioAnalise = " ",
                    DataHora = DateTime.Now,
                    Celular = dto.Celular,
                    Fone = dto.Fone,
                    Status = EnumStatusAtendWeb.Pendente,
                    CodigoAtendimento = atendimento.Id,
                    Observacao = dto.Descricao,
                    Endereco = dto.Endereco,
                    CodigoBairro = dto.CodigoBairro,
                    CodigoRegiao = dto.CodigoMunicipio,
                    Requerente = dto.Requerente,
                    Inscricao = dto.Inscricao ?? " "
                };
                httpHelper.PostAsync<UseHttpResponse<object>, CrmDenunciaIrregularidade>(urlBase, crmDenunciaIrregularidade);
            }
            catch (Exception ex)
            {
                // Removing the attendance keeps a failed report from leaving an orphan protocol.
                // If the removal itself throws, that exception escapes instead of the wrapped one
                // below.
                _aplicProtocolo.RemoverProtocolo(atendimento);
                // The original error text is kept after a fixed prefix.
                throw new Exception("Erro ao salvar Denúncia de irregularidade. " + ex.Message);
            }
            
            // The caller receives the attendance, whose Id identifies the report.
            return atendimento;
        }

        public RetDadosGerarDenunciaIrregularidadePosLoginDTO DadosGerarDenunciaIrregularidadePosLogin(long codigoUc)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlBase = httpHelper.MontaUrlE2Comercial("Uc", "Listar");

            // Nested fields, the consumer's name and the street type and name, are requested next
            // to the unit's own fields and filtered by the unit Id.
            var paramsAv = new QueryParamsAv
            {
                Fields = new List<string>
                {
                    "Consumidor.Nome", "Fone", "FoneCelular", "CodigoRegiao", "CodigoBairro", "Ruas.Tipo", "Ruas.Nome", "NumeroEndereco"
                },
                Filters = new List<QueryParamsFilter> {
                    new QueryParamsFilter
                    {
                        Property = "Id", Operator ="equal", Value = codigoUc
                    }
                }
            };
            var uc = httpHelper.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(urlBase, paramsAv).Content.ToList().FirstOrDefault();

            // A unit that cannot be read stops the prefill with an exception naming the code. For
            // example, code 123 gives a message ending in UC 123.
            if (uc == null)
                throw new Exception("Erro ao ler dados da UC " + codigoUc.ToString() + ".");

            // CodigoRegiao is returned as CodigoMunicipio, matching how
            // SalvarDenunciaIrregularidade stores it. The address line is assembled by
            // TrazEndereco from the street type, street name and house number.
            var retorno = new RetDadosGerarDenunciaIrregularidadePosLoginDTO
            {
                Requerente = uc.Consumidor.Nome,
                Celular = uc.FoneCelular,
                Fone = uc.Fone,
                CodigoMunicipio = uc.CodigoRegiao,
                CodigoBairro = uc.CodigoBairro,
                Endereco = MetodosDeExtensao.TrazEndereco(uc.Ruas.Tipo, uc.Ruas.Nome, uc.NumeroEndereco)
            };
            return retorno;
        }
    }
}
