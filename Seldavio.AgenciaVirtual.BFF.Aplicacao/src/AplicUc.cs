/*
 * Answers questions about consumer units (UCs) by calling two remote HTTP services: a commercial
 * service queried with a list of fields and equality filters, and an agência virtual service that
 * stores each unit's icon and nickname. Each method builds a new helper from the injected
 * configuration and HTTP context accessor, builds the URL, sends the request and reads `Content`
 * from the wrapped response. The carousel method merges both sources and marks which units do not
 * belong to the user's own registration. The lookup methods return null when nothing matches,
 * while the validation methods throw `Exception` with Portuguese messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.MotivoDesligamento;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao
{
    public class AplicUc : IAplicUc
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicUsuarios _usuarios;

        public AplicUc(IConfiguration configuracao, IHttpContextAccessor context, IAplicUsuarios usuarios)
        {
            _configuracao = configuracao;
            _context = context;
            _usuarios = usuarios;
        }

        /// <summary>
        /// Filters the commercial Uc list by Id and returns the first match, or null when the unit
        /// does not exist. The dotted field names ask for data of the linked consumer and street,
        /// which `BuscarProprietarioUC` later reads through `uc.Consumidor`.
        /// </summary>
        public Uc BuscarDadosUc(long codigoUc)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);

            string url = httpHelper.MontaUrlE2Comercial("Uc", "Listar");
            QueryParamsAv queryParams = new QueryParamsAv()
            {
                Fields = new List<string>() { "Id", "CodigoTarifa", "Grupo", "Modalidade", "CodigoClasse", "CodigoSubclasse", "EnergiaIrrigacao", "LeituraSazonal", "ContratoEnergiaEspecial", "TipoUcLivre", "UcLivre.Tipo", "CodigoRegiao", "CodigoBairro", "Ruas.Tipo", "Ruas.Nome", "NumeroEndereco", "CodigoConsumidor", "Consumidor.Id", "Consumidor.Inscricao", "Consumidor.Nome", "Ligado", "CodigoMotivoDeslig", "LeituraAtualKwh" },
                Filters = new List<QueryParamsFilter>() { new QueryParamsFilter() { Property = "Id", Operator = "equal", Value = codigoUc } }
            };

            return httpHelper.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(url, queryParams).Content.ToList().FirstOrDefault();
        }

        /// <summary>
        /// Builds one carousel entry per unit of the consumer. Commercial data gives the address
        /// and status, and the agência virtual data gives the icon and nickname. `ucsUsuario`
        /// collects the codes that get `Titularidade` false.
        /// </summary>
        public List<RetPerfilUsuarioUcCarrosselDTO> BuscarPerfilUsuarioUcCarrossel(int codigoConsumidor)
        {
            List<RetPerfilUsuarioUcCarrosselDTO> lista = new List<RetPerfilUsuarioUcCarrosselDTO>();
            var httpHelperComercial = new HttpHelperE2Comercial(_context, _configuracao);
            var httpHelperAV = new HttpHelperE2AgenciaVirtual(_context, _configuracao, 1, 1);

            // The logged user's inscription is the key for fetching the extra units linked to that
            // user.
            string inscricao = _usuarios.BuscarInscricaoUsuario();

            //identifica se a uc é de inscricao do usuario ou é uma uc adicional
            var urlUcsDoUsuario = httpHelperAV.MontaUrlE2AgenciaVirtual("Usuarios", "RecuperarUCsAdcionaisConsumidor");
            // These codes start `ucsUsuario`. Switched-off units are added below, and the whole
            // list is fetched again from the agência virtual service later.
            List<long> ucsUsuario = httpHelperAV.GetAsync<UseHttpResponse<List<UcsAnterioresUsuarioDTO>>>(urlUcsDoUsuario + $"?inscricao={inscricao}").Content.Select(x => x.CodigoUc).ToList();

            string url = httpHelperComercial.MontaUrlE2Comercial("VAtendimentoUc", "Listar");
            QueryParamsAv queryParams = new QueryParamsAv()
            {
                Fields = new List<string>() { "Id", "RuasTipo", "RuasNome", "NumeroEndereco", "MicroGeracao", "TemAutoLeitura", "CodigoGrupoFat", "Ligado", "CodigoMotivoDeslig" },
                Filters = new List<QueryParamsFilter>() { new QueryParamsFilter() { Property = "CodigoConsumidor", Operator = "equal", Value = codigoConsumidor } }
            };

            // recupera ucs no comercial
            var listaUc = httpHelperComercial.PostAsync<UseHttpResponse<List<VAtendimentoUc>>, QueryParamsAv>(url, queryParams).Content.ToList();

            //Busca UCs desativadas, a API retorna um array vazio se não tiver nenhuma
            var urlMotivoDesligamento = httpHelperComercial.MontaUrlE2Comercial("MotivoDesligamento", "ListarMotivoDesligamento");

            // No filter is sent, so every shutdown reason comes back and the selection is done
            // locally below.
            var paramsMotivoDesligamento = new QueryParamsAv()
            {
                Fields = new List<string>() { "Id", "situacaoUc", "DesligamentoTecnico", "DesligamentoProgramado", "ImpedimentoAcesso" },
            };

            // Keeps reasons whose situation is Ligado with all three shutdown flags set to "N", or
            // any Suspenso reason. Their ids define which switched-off units are handled
            // separately.
            var desligamentoComercial = httpHelperComercial.PostAsync<UseHttpResponse<List<MotivoDesligamento>>, QueryParamsAv>(urlMotivoDesligamento, paramsMotivoDesligamento).Content
                .Where(d => (d.SituacaoUc == EnumSituacaoUc.Ligado && d.DesligamentoTecnico == "N" &&
                             d.DesligamentoProgramado == "N" && d.ImpedimentoAcesso == "N") || d.SituacaoUc == EnumSituacaoUc.Suspenso).ToList();

            List<int> idsDesligamentos = desligamentoComercial.Select(d => d.Id).ToList();

            // A unit qualifies only when its reason is in that set and `Ligado` is "N". For
            // example, a unit with Ligado "N" and a reason id that is Suspenso is taken out of
            // `listaUc` and its code goes into `ucsUsuario`.
            List<VAtendimentoUc> ucsDesligadas = listaUc.Where(uc => idsDesligamentos.Contains(uc.CodigoMotivoDeslig) && uc.Ligado == "N").ToList();
            ucsUsuario.AddRange(ucsDesligadas.Select(uc => uc.Id));
            // The same predicate as the selection above, so the units moved into `ucsUsuario` are
            // exactly the ones removed here, and none is listed twice.
            listaUc.RemoveAll(uc => idsDesligamentos.Contains(uc.CodigoMotivoDeslig) && uc.Ligado == "N");

            List<AvUcDTO> ucs = new List<AvUcDTO>();

            // recupera ucs no av
            if (listaUc.Any())
            {
                // Icons and nicknames are requested only for the units still in `listaUc` at this
                // point. The call is skipped when that list is empty.
                var urlAV = httpHelperAV.MontaUrlE2AgenciaVirtual("Uc", "RecuperarAvUc");
                ucs = httpHelperAV.PostAsync<UseHttpResponse<List<AvUcDTO>>, List<long>>(urlAV, listaUc.Select(x => x.Id).ToList()).Content.ToList();
            }

            // Additional and switched-off units come from the agência virtual service and are
            // appended to `listaUc`. Because `ucs` was filled before this step, these units have
            // no match there and fall back to icon 1 and a single-space nickname.
            if (ucsUsuario.Count() > 0)
            {
                var urlAVDesligadas = httpHelperAV.MontaUrlE2AgenciaVirtual("Uc", "VAtendimentoUc");
                var ucsDesativadas = httpHelperAV.PostAsync<UseHttpResponse<List<VAtendimentoUc>>, List<long>>(urlAVDesligadas, ucsUsuario).Content;
                listaUc.AddRange(ucsDesativadas);
            }

            foreach (var itemListaUc in listaUc)
            {
                var ucAv = ucs.Where(p => p.CodigoUc == itemListaUc.Id).FirstOrDefault();
                // A null auto-reading flag is shown as "N".
                var temAutoLeitura = itemListaUc.TemAutoLeitura ?? "N";

                lista.Add(new RetPerfilUsuarioUcCarrosselDTO()
                {
                    CodigoUc = itemListaUc.Id,
                    Icone = ucAv != null ? ucAv.Icone : 1,
                    Apelido = ucAv != null ? ucAv.Apelido : " ",
                    Endereco = itemListaUc.RuasTipo.TrazEndereco(itemListaUc.RuasNome, itemListaUc.NumeroEndereco),
                    MicroGeracao = itemListaUc.MicroGeracao,
                    AutoLeitura = temAutoLeitura,
                    CodigoGrupoFat = itemListaUc.CodigoGrupoFat,
                    Titularidade = !ucsUsuario.Contains(itemListaUc.Id),
                    Ligado = (itemListaUc.Ligado == "S") ? true : false,
                    CodigoMotivoDeslig = itemListaUc.CodigoMotivoDeslig
                });
            }

            return lista;
        }

        /// <summary>
        /// Sends a one-element code list to the same endpoint the carousel uses, and returns the
        /// first record or null.
        /// </summary>
        public AvUcDTO BuscarAvUc(long codigoUc)
        {
            var httpHelperAV = new HttpHelperE2AgenciaVirtual(_context, _configuracao, 1, 1);
            string urlAV = httpHelperAV.MontaUrlE2AgenciaVirtual("Uc", "RecuperarAvUc");
            return httpHelperAV.PostAsync<UseHttpResponse<List<AvUcDTO>>, List<long>>(urlAV, new List<long> { codigoUc }).Content.ToList().FirstOrDefault();
        }

        /// <summary>
        /// The save response is discarded. The unit is then read back, so the returned icon and
        /// nickname are the stored values and not the ones in `dto`.
        /// </summary>
        public RetAvUcDTO SalvarAvUc(AvUcDTO dto)
        {
            var httpHelperAV = new HttpHelperE2AgenciaVirtual(_context, _configuracao, 1, 1);
            var urlAV = httpHelperAV.MontaUrlE2AgenciaVirtual("Uc", "SalvarAvUc");
            httpHelperAV.PostAsync<UseHttpResponse<object>, AvUcDTO>(urlAV, dto);

            var ucGrid = BuscarAvUc(dto.CodigoUc);
            // No record after saving means the save did not take effect for this code.
            if (ucGrid == null)
            {
                throw new Exception($"Erro ao salvar Icone e Apelido da UC {dto.CodigoUc.ToString()}.");
            }

            return new RetAvUcDTO()
            {
                Icone = ucGrid.Icone,
                Apelido = ucGrid.Apelido
            };
        }

        /// <summary>
        /// Only the Id is requested, so the result mainly tells whether an email record exists for
        /// the unit. It is null when none exists.
        /// </summary>
        public UcEmail BuscarUcEmail(long codigoUc)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);

            string url = httpHelper.MontaUrlE2Comercial("UcEmail", "Listar");
            QueryParamsAv queryParams = new QueryParamsAv()
            {
                Fields = new List<string>() { "Id" },
                Filters = new List<QueryParamsFilter>() { new QueryParamsFilter() { Property = "Id", Operator = "equal", Value = codigoUc } }
            };

            return httpHelper.PostAsync<UseHttpResponse<List<UcEmail>>, QueryParamsAv>(url, queryParams).Content.ToList().FirstOrDefault();
        }

        /// <summary>
        /// Reuses `BuscarDadosUc` and throws "UC Inexistente!" when it returns null. Otherwise it
        /// copies the unit code, the consumer's name and the consumer code.
        /// </summary>
        public DadosUcConsumidor BuscarProprietarioUC(long codigoUc)
        {
            var uc = BuscarDadosUc(codigoUc);

            var retorno = new DadosUcConsumidor();

            if (uc != null)
            {
                retorno.CodigoUc = uc.Id;
                retorno.NomeConsumidor = uc.Consumidor.Nome;
                retorno.CodigoConsumidor = uc.CodigoConsumidor;
            }
            else
            {
                throw new Exception("UC Inexistente!");
            }

            return retorno;
        }

        public bool VerificaTipoMedQh(long codigoUc)
        {

            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);

            string url = httpHelper.MontaUrlE2Comercial("Uc", "Listar");

            QueryParamsAv queryParams = new QueryParamsAv()
            {
                Fields = new List<string>() { "TipoMedQh" },
                Filters = new List<QueryParamsFilter>() { new QueryParamsFilter() { Property = "Id", Operator = "equal", Value = codigoUc } }
            };

            var result = httpHelper.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(url, queryParams).Content.ToList().FirstOrDefault();
            // FirstOrDefault gives null when the unit does not exist, which gives false below.
            var tipoMedQh = result?.TipoMedQh;

            // Only the measurement types "B" and "C" give true. Any other value, or a missing one,
            // gives false.
            return tipoMedQh == "B" || tipoMedQh == "C";
        }

        /// <summary>
        /// Requests just the Id filtered by code and throws when the commercial list comes back
        /// empty. When it returns normally, the unit exists.
        /// </summary>
        public void ValidarUc(long codigoUc)
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);

            string url = httpHelper.MontaUrlE2Comercial("Uc", "Listar");
            QueryParamsAv queryParams = new QueryParamsAv()
            {
                Fields = new List<string> { "Id" },
                Filters = new List<QueryParamsFilter> { new QueryParamsFilter { Property = "Id", Operator = "equal", Value = codigoUc } }
            };

            var listaUcs = httpHelper.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(url, queryParams).Content.ToList();

            if (!listaUcs.Any())
            {
                throw new Exception("UC informada é inválida.");
            }
        }

        /// <summary>
        /// Compares only the unit code on the bill with the given code. Nothing is fetched.
        /// </summary>
        public void ValidarUcEFatura(long codigoUc, Fatura fatura)
        {
            if (codigoUc != fatura.CodigoUc)
            {
                throw new Exception("Fatura não pertence a UC informada.");
            }
        }

        /// <summary>
        /// Asks the agência virtual service for the consumer's units with cut-off notices, then
        /// builds a message that lists them. It throws when the list is empty.
        /// </summary>
        public string BuscaAvisosComFaturasAbertas(int codigoConsumidor)
        {
            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2AgenciaVirtual("Uc", "BuscaAvisosComFaturasAbertas");
            var ucsAvisos = httpHelper.GetAsync<UseHttpResponse<List<int>>>(url + $"?codigoConsumidor={codigoConsumidor}").Content.ToList();

            if (ucsAvisos.Count() == 0)
            {
                throw new Exception($"Sem avisos de corte para esse consumidor");
            }

            // Chooses the plural prefix for more than one unit. [101, 205] gives "nas UCs: 101,
            // 205", and [101] gives "na UC: 101".
            string ucs = (ucsAvisos.Count() > 1 ? "nas UCs: " : "na UC: ") + String.Join(", ", ucsAvisos);

            return $"Existe um aviso de corte para faturas não pagas {ucs}";
        }
    }
}
