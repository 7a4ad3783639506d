/*
 * Serves the mobile app: it assembles the dashboard of a logged-in consumer unit and forwards
 * phone, e-mail, self-reading and public-lighting requests. RecuperarDashBoardUcLogada combines
 * the injected application services with direct calls to the virtual-agency and commercial
 * backends. It substitutes defaults when the open-invoice or last-invoice lookups fail and lets
 * every other failure propagate. The CRM methods stamp the parent service protocol from the
 * request token onto the DTO before delegating. The methods other than the dashboard wrap
 * exceptions in a new Exception with their own message.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.UcsSemEnergias;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.DesligamentosProgramados;
using Microsoft.Extensions.Options;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.BandeirasTarifariasMensais;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.UcsMobiles
{
    public class AplicUcMobile : IAplicUcMobile
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicUcSemEnergia _aplicUcSemEnergia;
        private readonly IAplicImprimirFaturas _aplicImprimirFaturas;
        private readonly IAplicDesligProgramado _aplicDesligProgramado;
        private readonly IAplicBandeiraTarifariaMensal _aplicBandeiraTarifariaMensal;
        private readonly IAplicUc _aplicUc;
        private readonly IAplicCrmTrocaFone _aplicCrmTrocaFone;
        private readonly IAplicCrmTrocaEmail _aplicCrmTrocaEmail;
        private readonly IAplicCrmEnvioEmail _aplicCrmEnvioEmail;
        private readonly IAplicServicos _aplicServicos;

        /// <summary>
        /// All collaborators come from the constructor, and these fields are only assigned here;
        /// the HTTP helpers are instead created per call from the configuration and the current
        /// HTTP context.
        /// </summary>
        public AplicUcMobile(IConfiguration configuracao, IHttpContextAccessor context, IAplicUcSemEnergia aplicUcSemEnergia, IAplicImprimirFaturas aplicImprimirFaturas, IAplicDesligProgramado aplicDesligProgramado, IAplicBandeiraTarifariaMensal aplicBandeiraTarifariaMensal, IAplicUc aplicUc, IAplicCrmTrocaFone aplicCrmTrocaFone, IAplicCrmTrocaEmail aplicCrmTrocaEmail, IAplicCrmEnvioEmail aplicCrmEnvioEmail, IAplicServicos aplicServicos)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicUcSemEnergia = aplicUcSemEnergia;
            _aplicImprimirFaturas = aplicImprimirFaturas;
            _aplicDesligProgramado = aplicDesligProgramado;
            _aplicBandeiraTarifariaMensal = aplicBandeiraTarifariaMensal;
            _aplicUc = aplicUc;
            _aplicCrmTrocaFone = aplicCrmTrocaFone;
            _aplicCrmTrocaEmail = aplicCrmTrocaEmail;
            _aplicCrmEnvioEmail = aplicCrmEnvioEmail;
            _aplicServicos = aplicServicos;
        }

        public DashBoardUcLogadaMobileDTO RecuperarDashBoardUcLogada(long codigoUc)
        {
            var httpHelperAgenciaVirtual = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
            var httpHelperComercial = new HttpHelperE2Comercial(_context, _configuracao);
           
            var retorno = new DashBoardUcLogadaMobileDTO();

            // This call sits outside any try block, so if the lookup throws, the whole dashboard
            // call fails.
            retorno.UcPossuiFaltaEnergia = _aplicUcSemEnergia.VerificarSeUCJaEstaSemEnergia(codigoUc).SemEnergia;
            
            try
            {
                // Sorting by AnoMes in descending order puts the newest open invoice first, and
                // that is the one whose code is exposed below.
                var faturas = _aplicImprimirFaturas.MontaDadosFaturasEmAberto2ViaRapida(codigoUc).OrderByDescending(item => item.AnoMes).ToList();

                retorno.QtdeDebitosUc = faturas.Count();
                // Three open invoices give a QtdeDebitosUc of 3 and the newest invoice's code; no
                // open invoices give 0 and 0.
                retorno.CodigoFaturaLeituraAtual = faturas.Count > 0 ? faturas.FirstOrDefault().CodigoFatura : 0;
            }
            catch
            {
                // A failure here is treated the same as having no open invoices instead of failing
                // the dashboard.
                retorno.QtdeDebitosUc = 0;
                retorno.CodigoFaturaLeituraAtual = 0;
            }


            // The invoice counts as paid when DataPagto is any date other than 1900-01-01.
            try
            {
                var dadosFatura = _aplicImprimirFaturas.RecuperarResumoUltimaFaturaUc(codigoUc);
                retorno.UltimaFatura = new UltimaFaturaUcDTO()
                {
                    CodigoFatura = dadosFatura.CodigoFatura,
                    Vcto = dadosFatura.DataLAtual,
                    Valor = dadosFatura.ValorFatura,
                    Pago = !dadosFatura.DataPagto.Equals(new DateTime(1900, 01, 01))
                };
                retorno.ProximaLeitura = dadosFatura.DataLProxima;
            }
            catch
            {
                // On failure the last invoice is reported as code 0, due 1900-01-01, value 0 and
                // paid, and the next reading date is also set to 1900-01-01.
                retorno.UltimaFatura = new UltimaFaturaUcDTO()
                {
                    CodigoFatura = 0,
                    Vcto = new DateTime(1900, 01, 01),
                    Valor = 0, //Nao retorna valor!
                    Pago = true
                };
                retorno.ProximaLeitura = new DateTime(1900, 01, 01);
            }
            // Only the start and end dates of each scheduled shutdown are kept for the app.
            var desligamentos = _aplicDesligProgramado.RecuperarDesligProgramado(codigoUc);
            retorno.DesligProgramado = desligamentos.Select(desligamento =>
                {
                    return new DesligProgramadoUcDTO()
                    {
                        DataInicio = desligamento.DataInicio,
                        DataFinal = desligamento.DataFinal
                    };
                }).ToList();

            retorno.BandeiraAtual = _aplicBandeiraTarifariaMensal.RecuperarBandeiraTarifariaMesAtual();

            var parametros = "?codigoUc=" + codigoUc;
            // The query string goes in the second argument of the URL builder, where other calls
            // pass an action name; only the number of notifications returned is kept.
            var baseUrlNotificacoes = httpHelperAgenciaVirtual.MontaUrlE2AgenciaVirtual("Notificacao/RecuperaNotificacoes", parametros);
            retorno.QtdeNotificacoes = httpHelperAgenciaVirtual.GetAsync<UseHttpResponse<List<NotificacoesPush>>>(baseUrlNotificacoes).Content.Count;

            retorno.UcPossuiLeituraReativa = _aplicUc.VerificaTipoMedQh(codigoUc);

            var baseUrl = httpHelperComercial.MontaUrlE2Comercial("Uc", "Listar");
            // The commercial Uc/Listar endpoint gets a POST body that asks only for the current
            // reading and self-reading fields, filtered to the Id equal to this unit.
            var queryParam = new QueryParamsAv
            {
                Fields = new List<string> { "LeituraAtualKw", "TemAutoLeitura" },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter
                    {
                        Property = "Id",
                        Operator = "equal",
                        Value = codigoUc
                    }
                }
            };

            // The first matching row is used.
            var uc = httpHelperComercial.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(baseUrl, queryParam).Content
                    .FirstOrDefault();

            retorno.LeituraAtualKwh = uc.LeituraAtualKw;
            // Self-reading is on only when TemAutoLeitura is exactly "S"; any other value,
            // including "s", gives false.
            retorno.PossuiAutoLeitura = uc.TemAutoLeitura.Equals("S");

            return retorno;
        }

        public RetTrocarFoneDTO TrocarTelefoneMobile(TrocarFoneDTO dto)
        {
            try
            {
                // The parent protocol is read from the request token data, overwriting whatever
                // the app sent in CodigoAtendimentoPai.
                dto.CodigoAtendimentoPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();
                return _aplicCrmTrocaFone.TrocarFone(dto);
            }
            catch (Exception)
            {
                // The original exception is dropped, and callers see only this fixed message.
                throw new Exception("Erro ao atualizar telefone. ");
            }
        }

        public RetTrocarEmailDTO TrocarEmailMobile(TrocarEmailDTO dto)
        {
            try
            {
                // Follows the same pattern as the phone change: the protocol comes from the token,
                // then the call is delegated to the e-mail change service.
                dto.CodigoAtendimentoPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();
                return _aplicCrmTrocaEmail.TrocarEmail(dto);
            }
            catch (Exception)
            {
                throw new Exception("Erro ao atualizar telefone. ");
            }
        }

        public RetEnvioEmailDTO EnviarEmailMobile(EnvioEmailDTO dto)
        {
            try
            {
                // Follows the same pattern again, delegating to the e-mail sending service.
                dto.CodigoAtendimentoPai = DadosTokenHelper.Dados().RecuperarProtocoloPai();
                return _aplicCrmEnvioEmail.EnvioEmail(dto);
            }
            catch (Exception)
            {
                throw new Exception("Erro ao atualizar telefone. ");
            }
        }

        public bool SalvarAutoLeituraMobile(SalvarAutoLeituraMobileDTO dto)
        {
            try
            {
                // This helper talks to the commercial backend; the two extra arguments are passed
                // as they stand.
                var httpHelperComercial = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);

                var baseUrl = httpHelperComercial.MontaUrlE2Comercial("CrmUcAutoleitura", "Salvar");

                // The new record has Id 0, status Solicitado, a single-space analyst name, a
                // reading date set to the server's local current time, and every other reading
                // field set to zero. Only the phone, the two readings, AnoMes, the unit and the
                // request time come from the app.
                var crmAutoleitura = new CrmUcAutoleitura
                {
                    Id = 0,
                    Fone = dto.Fone,
                    Status = EnumStatusAtendWeb.Solicitado,
                    UsuarioAnalise = " ",
                    DataHora = dto.DataHora,
                    CodigoAtendimento = DadosTokenHelper.Dados().RecuperarProtocoloPai(),
                    LeituraKvarh = (decimal)dto.LeituraKvarh,
                    LeituraKwh = (decimal)dto.LeituraKwh,
                    AnoMes = dto.AnoMes,
                    CodigoUc = dto.CodigoUc,
                    CodigoAtendWeb = null,
                    CodigoLogin = null,
                    DataLeitura = DateTime.Now,
                    LeituraKwhInt = 0,
                    LeituraKwhNp = 0,
                    LeituraKwhFp = 0,
                    LeituraKwhIrrig = 0,
                    LeituraGeracaoC1 = 0,
                    LeituraGeracaoC2 = 0,
                    LeituraGeracaoC3 = 0,
                    LeituraGeracaoC4 = 0
                };
                var salvar = httpHelperComercial.PostAsync<UseHttpResponse<dynamic>, CrmUcAutoleitura>(baseUrl, crmAutoleitura);
                // The result is true once the post returns without an exception; the response
                // content is not read.
                return true;
            }
            catch (Exception ex )
            {
                // Unlike the CRM methods, this one appends the original message to the new one.
                throw new Exception("Erro ao salvar auto leitura: " + ex.Message); 
            }
        }

        public bool SalvarIluminacaoPublicaMobile(SalvarIluminacaoPublicaMobile dto)
        {
            try
            {
                // Cep is fixed to "0" and CodigoRegiao fills CodigoMunicipio; a missing bairro or
                // region becomes the type's default value.
                var iluminacaoPublica = new Dominio.Atendimentos.SalvarIluminacaoPublicaDTO()
                {
                    Celular = dto.Celular,
                    Cep = "0",
                    CodigoAtendimentoPai = DadosTokenHelper.Dados().RecuperarProtocoloPai(),
                    CodigoBairro = dto.CodigoBairro.GetValueOrDefault(),
                    CodigoMunicipio = dto.CodigoRegiao.GetValueOrDefault(),
                    CodigoUc = dto.CodigoUc,
                    Descricao = dto.Descricao,
                    Email = dto.Email,
                    Endereco = dto.Endereco,
                    Fone = dto.Fone,
                    Requerente = dto.Requerente
                };

                _aplicServicos.SalvarIluminacaoPublica(iluminacaoPublica);
                return true;
            }
            catch (Exception ex)
            {
                // Failures are wrapped here as well, with the original message appended.
                throw new Exception("Erro ao salvar iluminação publica - " + ex.Message);
            }
        }
    }
}
