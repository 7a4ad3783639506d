/*
 * Records a request to change a consumer unit's delivery address. It opens an attendance protocol
 * of the delivery-address type, then saves a pending record holding both the new address and the
 * previous one. It reads that record back by the attendance Id, and returns the stored address and
 * record Id. As in the other change flows, each step's failure is caught and returned as the DTO's
 * Exception text. Unlike those flows, a missing record after the save is turned into an explicit
 * exception.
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
    public class AplicCrmTrocaLe : IAplicCrmTrocaLe
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicProtocolo _aplicProtocolo;

        public AplicCrmTrocaLe(IConfiguration configuracao, IHttpContextAccessor context, IAplicProtocolo aplicProtocolo)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicProtocolo = aplicProtocolo;
        }


        public RetTrocarLeDTO TrocarLe(TrocarLeDTO dto)
        {
            var retorno = new RetTrocarLeDTO();

            try
            {
                // The protocol Id created here links the change record and is the only key used to
                // find it again.
                var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.AlteracaoEnderecoDeEntrega, dto.CodigoAtendimentoPai);
                retorno.CodigoAtendimento = atendimento.Id;
            }
            catch (Exception ex)
            {
                retorno.Exception = ex.Message;
                return retorno;
            }

            try
            {
                var crmTrocaLe = GerarCrmTrocaLe(new GerarCrmTrocaLeDTO
                {
                    CodigoAtendimento = retorno.CodigoAtendimento,
                    Fone = dto.Fone,
                    Uf = dto.Uf,
                    Municipio = dto.Municipio,
                    Cep = dto.Cep,
                    Bairro = dto.Bairro,
                    Complemento = dto.Complemento,
                    Endereco = dto.Endereco,
                    UfAnt = dto.UfAnt,
                    CidadeAnt = dto.CidadeAnt,
                    CepAnt = dto.CepAnt,
                    BairroAnt = dto.BairroAnt,
                    ComplementoAnt = dto.ComplementoAnt,
                    EnderecoAnt = dto.EnderecoAnt,
                    CodigoUc = dto.CodigoUc
                });
                // The address fields are copied from the record as read back from the server, not
                // from the request. The stored Cidade is returned as Municipio.
                retorno.CodigoSequencia = crmTrocaLe.Id;
                retorno.Uf = crmTrocaLe.Uf;
                retorno.Municipio = crmTrocaLe.Cidade;
                retorno.Cep = crmTrocaLe.Cep;
                retorno.Bairro = crmTrocaLe.Bairro;
                retorno.Complemento = crmTrocaLe.Complemento;
                retorno.Endereco = crmTrocaLe.Endereco;
            }
            catch (Exception ex2)
            {
                // This catch also receives the not-found exception thrown by GerarCrmTrocaLe, so
                // its message reaches the caller in Exception.
                retorno.Exception = ex2.Message;
                return retorno;
            }

            return retorno;
        }

        private CrmTrocaLe GerarCrmTrocaLe(GerarCrmTrocaLeDTO dto)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlBase = httpHelper.MontaUrlE2Comercial("CrmTrocaLe", "Salvar");

            // The DTO's Municipio is stored as Cidade, while CidadeAnt passes through under the
            // same name. Id 0, Pending status and local time are set here, not taken from the
            // caller.
            var crmTrocaLe = new CrmTrocaLe
            {
                Id = 0,
                UsuarioAnalise = " ",
                Fone = dto.Fone,
                Status = EnumStatusAtendWeb.Pendente,
                DataHora = DateTime.Now,
                CodigoAtendimento = dto.CodigoAtendimento,
                Uf = dto.Uf,
                Cidade = dto.Municipio,
                Cep = dto.Cep,
                Bairro = dto.Bairro,
                Complemento = dto.Complemento,
                Endereco = dto.Endereco,
                UfAnt = dto.UfAnt,
                CidadeAnt = dto.CidadeAnt,
                CepAnt = dto.CepAnt,
                BairroAnt = dto.BairroAnt,
                ComplementoAnt = dto.ComplementoAnt,
                EnderecoAnt = dto.EnderecoAnt,
                CodigoUc = dto.CodigoUc,
                CodigoAtendWeb = null,
                CodigoLogin = null
            };

            // The save response is ignored. Success is confirmed only by finding the record in the
            // listing below.
            httpHelper.PostAsync<UseHttpResponse<object>, CrmTrocaLe>(urlBase, crmTrocaLe);



            var urlBase2 = httpHelper.MontaUrlE2Comercial("CrmTrocaLe", "Listar");
            var paramsAv = new QueryParamsAv
            {
                Fields = new List<string> { "Id", "Uf", "Cidade", "Cep", "Bairro", "Complemento", "Endereco" },
                Filters = new List<QueryParamsFilter> {
                    new QueryParamsFilter
                    {
                        // The requested fields are the Id plus the six address parts that TrocarLe
                        // returns.
                        Property = "CodigoAtendimento", Operator ="equal", Value = dto.CodigoAtendimento
                    }
                }
            };
            // An empty listing raises an exception here instead of returning null, so TrocarLe
            // never dereferences a missing record.
            return httpHelper.PostAsync<UseHttpResponse<List<CrmTrocaLe>>, QueryParamsAv>(urlBase2, paramsAv).Content.ToList().FirstOrDefault()
                ?? throw new Exception("Troca de local de entrega não encontrada.");
        }

        /// <summary>
        /// Posts the given record to the Remover action of CrmTrocaLe and discards the response.
        /// </summary>
        public void RemoverCrmTrocaLe(CrmTrocaLe crmTrocaLe)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlBase = httpHelper.MontaUrlE2Comercial("CrmTrocaLe", "Remover");
            httpHelper.PostAsync<UseHttpResponse<object>, CrmTrocaLe>(urlBase, crmTrocaLe);
        }
    }
}
