/*
 * Assembles, for the mobile app, one login record per consumer unit (UC) of the signed-in user's
 * consumer, and hands out an external token to a caller that presents a known app GUID.
 * RecuperarDadosLoginUcMobile lists the consumer's UCs from the commercial service. It then adds
 * each UC's last invoice summary and its AvUc nickname and icon, and pairs the UC with a
 * LoginsModel. TokenExternoMobile checks the GUID first and only then asks the virtual agency
 * service for the token. Both methods build a fresh HTTP helper on each call from the injected
 * request context and configuration.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.AuthApp
{
    public class AplicAuthApp : IAplicAuthApp
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicConsumidor _aplicConsumidor;
        private readonly IAplicImprimirFaturas _aplicImprimirFaturas;
        private readonly IAplicUc _aplicUc;
        public AplicAuthApp(IConfiguration configuracao, IHttpContextAccessor context, IAplicConsumidor aplicConsumidor, IAplicImprimirFaturas aplicImprimirFaturas, IAplicUc aplicUc)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicConsumidor = aplicConsumidor;
            _aplicImprimirFaturas = aplicImprimirFaturas;
            _aplicUc = aplicUc;
        }
        /// <summary>
        /// Returns one InserirLoginUcDtoModel per UC in the listing, so an empty listing yields an
        /// empty list. The consumer code and login id both come from the current request's user, so
        /// the result depends on who calls.
        /// </summary>
        public List<InserirLoginUcDtoModel> RecuperarDadosLoginUcMobile()
        {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao);
            var urlBase = httpHelper.MontaUrlE2Comercial("Uc", "Listar");

            var codConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario();
            var codLogin = DadosTokenHelper.Dados().RecuperarId();

            // Fields names each column the mapping below reads, including the nested Consumidor
            // and Ruas paths it dereferences.
            QueryParamsAv queryParam = new QueryParamsAv()
            {
                Fields = new List<string>()
                       {
                           "Id",
                           "CodigoUc",
                           "Cep",
                           "CodigoBairro",
                           "CodigoRegiao",
                           "FoneCelular",
                           "Fone",
                           "Email",
                           "Complemento",
                           "LeituraAtualKwh",
                           "LeituraAtualQh",
                           "CodigoDiaVencto",
                           "DebitoConta",
                           "CodigoConsumidor",
                           "Consumidor.UfNascimento",
                           "Consumidor.TipoInscricao",
                           "Consumidor.Inscricao",
                           "Consumidor.DataNascimento",
                           "Consumidor.Nome",
                           "DataCadastro",
                           "NumeroEndereco",
                           "Ruas.Nome"
                        },
                Filters = new List<QueryParamsFilter>() {
                            new QueryParamsFilter() {
                                // Only UCs whose CodigoConsumidor equals the current user's
                                // consumer code are listed.
                                Property = "CodigoConsumidor",
                                Operator = "equal",
                                Value = codConsumidor
                            }
                        }
            };

            // Each UC triggers two more lookups, the last invoice summary and the AvUc record, so
            // the number of calls grows with the number of UCs. ToList runs all of them before the
            // method returns.
            return httpHelper.PostAsync<UseHttpResponse<List<UcModel>>, QueryParamsAv>(urlBase, queryParam).Content.Select(uc =>
            {
                InserirLoginUcDtoModel dt = new InserirLoginUcDtoModel();
                DadosRetornoUltimaFaturaUc ultimaFatura = _aplicImprimirFaturas.RecuperarResumoUltimaFaturaUc(uc.Id);
                uc.ProximaLeitura = ultimaFatura.DataLProxima;
                uc.Uf = uc.Consumidor.UfNascimento;
                uc.Nome = uc.Consumidor.Nome;
                // CodigoUc is overwritten with Id, so the login record and the AvUc lookup below
                // both key on the listing's Id.
                uc.CodigoUc = uc.Id;
                // Example: Ruas.Nome "Rua A" and NumeroEndereco 10 give "Rua A - 10".
                uc.Endereco = uc.Ruas.Nome + " - " + uc.NumeroEndereco;

                // Cnpj is filled only when the inscription type is Cnpj and is empty otherwise.
                // Apelido, Avatar and Senha start empty, and Digito and ReceberPush start at 0.
                LoginsModel ls = new LoginsModel()
                {
                    Apelido = "",
                    Avatar = "",
                    Cnpj = uc.Consumidor.TipoInscricao == EnumTipoInscricao.Cnpj ? uc.Consumidor.Inscricao : "",
                    CodigoLogin = codLogin.ToString(),
                    CodigoUc = uc.CodigoUc,
                    DataCadastro = uc.DataCadastro,
                    DataNascto = uc.Consumidor.DataNascimento,
                    Digito = 0,
                    Email = uc.Email,
                    Nome = uc.Nome,
                    ReceberPush = 0,
                    Senha = ""
                };

                var AvUc = _aplicUc.BuscarAvUc(uc.CodigoUc);

                // Without an AvUc record the nickname and avatar keep their empty defaults.
                // Otherwise Avatar holds the icon value as text.
                if (AvUc != null)
                {
                    ls.Apelido = AvUc.Apelido;
                    ls.Avatar = AvUc.Icone.ToString();
                }
                dt.Uc = uc;
                dt.Login = ls;

                return dt;

            }).ToList();
        }
        /// <summary>
        /// A GUID mismatch throws before any HTTP call is made. On success only TokenExterno is
        /// copied into a new result object.
        /// </summary>
        public RetTokenExterno TokenExternoMobile(Guid guid)
        {
            if (!ValidaGuidApp(guid))
            {
                throw new Exception("Guid inválida!");
            }

            var httpHelper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var urlBase = httpHelper.MontaUrlE2AgenciaVirtual("LanvaRa", "RecuperarTokenExterno");

            var tokenExterno = httpHelper.GetAsync<UseHttpResponse<RetTokenExterno>>(urlBase).Content;

            return new RetTokenExterno { TokenExterno = tokenExterno.TokenExterno };
        }
        /// <summary>
        /// Accepts exactly one GUID, which is parsed from a constant on every call; any other value
        /// is rejected.
        /// </summary>
        private bool ValidaGuidApp(Guid guid)
        {
            return guid == Guid.Parse("<APP_GUID>");
        }
        
    }
    /// <summary>
    /// Pairs an enriched UC with the login record built from it.
    /// </summary>
    public class InserirLoginUcDtoModel
    {
        public LoginsModel Login { get; set; }
        public UcModel Uc { get; set; }
    }
    public class LoginsModel
    {
        public long CodigoUc { get; set; }
        public int ReceberPush { get; set; }
        public string Avatar { get; set; }
        public string Apelido { get; set; }
        public int Digito { get; set; }
        public string Cnpj { get; set; }
        public string Email { get; set; }
        public string Nome { get; set; }
        public DateTime DataNascto { get; set; }
        public DateTime DataCadastro { get; set; }
        public string Senha { get; set; }
        public string CodigoLogin { get; set; }
    }

}
