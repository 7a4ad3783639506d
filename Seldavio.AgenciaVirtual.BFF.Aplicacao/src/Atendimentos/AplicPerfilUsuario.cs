/*
 * Reads the stored profile of a Uc and pushes only the fields that differ from the request through
 * the CRM change services. If a later step throws, it removes the records and protocols that
 * earlier steps created. The same class also gathers data for and emits the Declaração de quitação
 * de débitos PDF, and prints the newest contrato ANEEL while recording a single atendimento for
 * it. It lists and downloads the documents attached to the logged user's atendimentos, resolves
 * the allowed due days and finds a user profile by e-mail. Each method builds its own HTTP
 * helpers, and the only state shared between calls is the injected services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base.Integracao;
using Seldavio.E2.PainelNF3e.Dominio.Infra.DTOs;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Atendimentos
{
    /// <summary>
    /// Each public method fetches fresh the data it compares or returns, and keeps nothing between
    /// calls, so the methods can be called in any order.
    /// </summary>
    public class AplicPerfilUsuario : IAplicPerfilUsuario
    {
        /// <summary>
        /// Used only to build the HTTP helpers, together with _context.
        /// </summary>
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        /// <summary>
        /// Starts protocols (atendimentos) and removes them when a flow fails after a protocol or
        /// CRM record was created.
        /// </summary>
        private readonly IAplicProtocolo _aplicProtocolo;
        private readonly IAplicConsumidor _aplicConsumidor;
        private readonly IAplicCrmTrocaClasse _aplicCrmTrocaClasse;
        private readonly IAplicCrmTrocaDiaVcto _aplicCrmTrocaDiaVcto;
        private readonly IAplicCrmTrocaFone _aplicCrmTrocaFone;
        private readonly IAplicCrmTrocaEmail _aplicCrmTrocaEmail;
        private readonly IAplicCrmEnvioEmail _aplicCrmEnvioEmail;
        private readonly IAplicCrmTrocaLe _aplicCrmTrocaLe;
        private readonly IAplicUc _aplicUc;
        private readonly IAplicDiasVenc _aplicDiasVenc;
        private readonly IAplicUsuarios _usuarios;

        /// <summary>
        /// Dependencies are stored as given, with no null checks, so a missing registration only
        /// shows up when the method that uses it runs.
        /// </summary>
        public AplicPerfilUsuario(IConfiguration configuracao, IHttpContextAccessor context, IAplicProtocolo aplicProtocolo, 
            IAplicConsumidor aplicConsumidor, IAplicCrmTrocaClasse aplicCrmTrocaClasse, IAplicCrmTrocaDiaVcto aplicCrmTrocaDiaVcto,
            IAplicCrmTrocaFone aplicCrmTrocaFone, IAplicCrmTrocaEmail aplicCrmTrocaEmail, IAplicCrmEnvioEmail aplicCrmEnvioEmail,
            IAplicCrmTrocaLe aplicCrmTrocaLe, IAplicUc aplicUc, IAplicDiasVenc aplicDiasVenc, IAplicUsuarios usuarios)
        {
            this._configuracao = configuracao;
            this._context = context;
            this._aplicProtocolo = aplicProtocolo;
            this._aplicConsumidor = aplicConsumidor;
            this._aplicCrmTrocaClasse = aplicCrmTrocaClasse;
            this._aplicCrmTrocaDiaVcto = aplicCrmTrocaDiaVcto;
            this._aplicCrmTrocaFone = aplicCrmTrocaFone;
            this._aplicCrmTrocaEmail = aplicCrmTrocaEmail;
            this._aplicCrmEnvioEmail = aplicCrmEnvioEmail;
            this._aplicCrmTrocaLe = aplicCrmTrocaLe;
            this._aplicUc = aplicUc;
            this._aplicDiasVenc = aplicDiasVenc;
            this._usuarios = usuarios;
        }

        /// <summary>
        /// Runs two independent comparisons against the stored profile: class/subclass, then due
        /// day. Only the services whose values changed are called. The result reports the values
        /// each service returned, or the stored ones when nothing changed, and the atendimento
        /// codes come only from services that actually ran.
        /// </summary>
        public RetAtualizarDadosDaContaDeEnergiaDTO AtualizarDadosDaContaDeEnergia(AtualizarDadosDaContaDeEnergiaDTO dto)
        {
            // Both result DTOs exist before any service call, so the rollback helper can take them
            // at any point; while their codes are not positive, the helper's > 0 guards skip them.
            RetTrocarClasseDTO retTrocarClasseDto = new RetTrocarClasseDTO();
            RetTrocarDiaVctoDTO retTrocarDiaVctoDto = new RetTrocarDiaVctoDTO();
            RetBuscarPerfilUsuarioUcDTO retPerfilUsuarioUc = _aplicConsumidor.BuscarPerfilUsuarioUc(dto.CodigoUc);
         
            // A change to either code triggers one TrocarClasse carrying both new codes and both
            // previous ones. Example: stored 3/1 and requested 3/2 gives a class change with
            // CodigoClasseAnt 3 and CodigoSubClasseAnt 1.
            if (retPerfilUsuarioUc.CodigoClasse != dto.CodigoClasse || retPerfilUsuarioUc.CodigoSubClasse != dto.CodigoSubClasse)
            {
                try
                {
                    TrocarClasseDTO trocarClasseDto = new TrocarClasseDTO
                    {
                        CodigoAtendimentoPai = dto.CodigoAtendimentoPai,
                        CodigoSubClasse = dto.CodigoSubClasse,
                        CodigoClasse = dto.CodigoClasse,
                        CodigoUc = dto.CodigoUc,
                        Fone = retPerfilUsuarioUc.Fone,
                        CodigoSubClasseAnt = retPerfilUsuarioUc.CodigoSubClasse,
                        CodigoClasseAnt = retPerfilUsuarioUc.CodigoClasse
                    };

                    // The assignment only happens if TrocarClasse returns, so when it throws,
                    // retTrocarClasseDto is still the empty instance.
                    retTrocarClasseDto = _aplicCrmTrocaClasse.TrocarClasse(trocarClasseDto);
                }
                catch (Exception ex)
                {
                    // If TrocarClasse threw, neither DTO holds created records yet, so this call
                    // finds nothing positive to remove.
                    RemoverAtualizarDadosDaContaDeEnergia(retTrocarClasseDto, retTrocarDiaVctoDto);

                    // Only ex.Message is carried into the new exception; the original exception
                    // object is not attached.
                    throw new Exception("Erro ao atualizar dados da conta de energia. " + ex.Message);
                }
            }
            else
            {
                // Copies the stored codes so the response still reports the current class, while
                // CodigoAtendimento keeps its initial value.
                retTrocarClasseDto.CodigoClasse = retPerfilUsuarioUc.CodigoClasse;
                retTrocarClasseDto.CodigoSubClasse = retPerfilUsuarioUc.CodigoSubClasse;
            }
            // Runs after the class step, so a failure here can undo a class change that has
            // already been saved.
            if (retPerfilUsuarioUc.CodigoDiaVencto != dto.CodigoDiaVencto)
            {
                try
                {
                    TrocarDiaVctoDTO trocarDiaVctoDto = new TrocarDiaVctoDTO
                    {
                        CodigoAtendimentoPai = dto.CodigoAtendimentoPai,
                        CodigoDiaVencto = dto.CodigoDiaVencto,
                        CodigoUc = dto.CodigoUc,
                        Fone = retPerfilUsuarioUc.Fone,
                        CodigoDiaVenctoAnt = retPerfilUsuarioUc.CodigoDiaVencto
                    };

                    retTrocarDiaVctoDto = _aplicCrmTrocaDiaVcto.TrocarDiaVcto(trocarDiaVctoDto);
                }
                catch (Exception ex)
                {
                    // retTrocarClasseDto may now hold a completed class change, and its CRM record
                    // and protocol are removed before the error is rethrown.
                    RemoverAtualizarDadosDaContaDeEnergia(retTrocarClasseDto, retTrocarDiaVctoDto);

                    throw new Exception("Erro ao atualizar dados da conta de energia. " + ex.Message);
                }
            }
            else
            {
                retTrocarDiaVctoDto.CodigoDiaVencto = retPerfilUsuarioUc.CodigoDiaVencto;
            }
    
            // Merges the outcome of both steps, changed or not, into one response.
            return new RetAtualizarDadosDaContaDeEnergiaDTO
            {
                CodigoClasse = retTrocarClasseDto.CodigoClasse,
                CodigoSubClasse = retTrocarClasseDto.CodigoSubClasse,
                CodigoAtendimentoTrocaClasse = retTrocarClasseDto.CodigoAtendimento,
                CodigoDiaVencto = retTrocarDiaVctoDto.CodigoDiaVencto,
                CodigoAtendimentoTrocaDiaVcto = retTrocarDiaVctoDto.CodigoAtendimento
            };
        }

        /// <summary>
        /// Undoes in reverse order of creation: the due-day protocol first, then the class CRM
        /// record, then the class protocol. Each removal runs only when its id is positive, which
        /// marks something the service really created.
        /// </summary>
        private void RemoverAtualizarDadosDaContaDeEnergia(RetTrocarClasseDTO retTrocarClasseDto, RetTrocarDiaVctoDTO retTrocarDiaVctoDto)
        {
            if (retTrocarDiaVctoDto.CodigoAtendimento > 0)
            {
                _aplicProtocolo.RemoverProtocolo(new Atendimento { Id = retTrocarDiaVctoDto.CodigoAtendimento });
            }
            if (retTrocarClasseDto.CodigoSequencia > 0)
            {
                _aplicCrmTrocaClasse.RemoverCrmTrocaClasse(new CrmTrocaClasse { Id = retTrocarClasseDto.CodigoSequencia });
            }
            if (retTrocarClasseDto.CodigoAtendimento > 0)
            {
                _aplicProtocolo.RemoverProtocolo(new Atendimento { Id = retTrocarClasseDto.CodigoAtendimento });
            }
        }

        /// <summary>
        /// Four steps in fixed order: icon/nickname, phones, e-mail, invoice-by-e-mail. Each of the
        /// last three rolls back all the CRM work done so far if it throws.
        /// </summary>
        public RetAtualizarDadosGeraisDaUcDTO AtualizarDadosGeraisDaUc(AtualizarDadosGeraisDaUcDTO dto)
        {
            // Empty result DTOs created up front so any catch block can hand all three CRM results
            // to the rollback helper, whether or not their step ran.
            RetAvUcDTO retAvUcDto = new RetAvUcDTO();
            RetTrocarFoneDTO retTrocarFoneDto = new RetTrocarFoneDTO();
            RetTrocarEmailDTO retTrocarEmailDto = new RetTrocarEmailDTO();
            RetEnvioEmailDTO retEnvioEmailDto = new RetEnvioEmailDTO();
            
            RetBuscarPerfilUsuarioUcDTO retPerfilUsuarioUc = _aplicConsumidor.BuscarPerfilUsuarioUc(dto.CodigoUc);
            
            // Icon and nickname are saved before the CRM steps, and retAvUcDto is not passed to
            // the rollback helper, so a later failure leaves this save in place.
            if (retPerfilUsuarioUc.Icone != dto.Icone || retPerfilUsuarioUc.Apelido != dto.Apelido)
            {
                retAvUcDto = _aplicUc.SalvarAvUc(new AvUcDTO { CodigoUc = dto.CodigoUc, Icone = dto.Icone, Apelido = dto.Apelido });
            }
            else
            {
                retAvUcDto.Icone = retPerfilUsuarioUc.Icone;
                retAvUcDto.Apelido = retPerfilUsuarioUc.Apelido;
            }

            // Regex.Split breaks the string at every non-digit and the join glues the digit runs
            // back together. Example: "(48) 3333-1234" gives "4833331234". A null number makes
            // Regex.Split throw before any CRM change is made.
            string foneLimpo = String.Join("", System.Text.RegularExpressions.Regex.Split(dto.Fone, @"[^\d]"));
            string celularLimpo = String.Join("", System.Text.RegularExpressions.Regex.Split(dto.FoneCelular, @"[^\d]"));

            // Only the request side is cleaned; stored numbers are compared as they come back. A
            // number that differs only in punctuation therefore counts as unchanged when the
            // stored value is already digits only.
            if (!retPerfilUsuarioUc.Fone.Equals(foneLimpo) || !retPerfilUsuarioUc.FoneCelular.Equals(celularLimpo))
            {
                try
                {
                    // Sends the cleaned new numbers along with the stored ones as the previous
                    // values.
                    TrocarFoneDTO trocarFoneDto = new TrocarFoneDTO
                    {
                        CodigoAtendimentoPai = dto.CodigoAtendimentoPai,
                        Fone = foneLimpo,
                        FoneCelular = celularLimpo,
                        CodigoUc = dto.CodigoUc,
                        FoneAnt = retPerfilUsuarioUc.Fone,
                        FoneCelularAnt = retPerfilUsuarioUc.FoneCelular
                    };

                    retTrocarFoneDto = _aplicCrmTrocaFone.TrocarFone(trocarFoneDto);
                }
                catch (Exception ex)
                {
                    // When TrocarFone throws, no CRM step of this method has produced ids yet, so
                    // nothing is found to remove.
                    RemoverAtualizarDadosGeraisDaUc(retTrocarFoneDto, retTrocarEmailDto, retEnvioEmailDto);

                    throw new Exception("Erro ao atualizar dados gerais da UC. " + ex.Message);
                }
            }
            else
            {
                // Unchanged phones are echoed from the profile, and CodigoAtendimentoTrocaFone
                // stays at its initial value.
                retTrocarFoneDto.Fone = retPerfilUsuarioUc.Fone;
                retTrocarFoneDto.FoneCelular = retPerfilUsuarioUc.FoneCelular;
            }

            if (!retPerfilUsuarioUc.Email.Equals(dto.Email))
            {
                try
                {
                    // Fone here is the stored phone, not the number that may have just been
                    // changed above.
                    TrocarEmailDTO trocarEmailDto = new TrocarEmailDTO
                    {
                        CodigoAtendimentoPai = dto.CodigoAtendimentoPai,
                        Email = dto.Email,
                        CodigoUc = dto.CodigoUc,
                        Fone = retPerfilUsuarioUc.Fone,
                        EmailAnt = retPerfilUsuarioUc.Email
                    };

                    retTrocarEmailDto = _aplicCrmTrocaEmail.TrocarEmail(trocarEmailDto);
                }
                catch (Exception ex)
                {
                    // Undoes the phone change made earlier in this call, if there was one.
                    RemoverAtualizarDadosGeraisDaUc(retTrocarFoneDto, retTrocarEmailDto, retEnvioEmailDto);

                    throw new Exception("Erro ao atualizar dados gerais da UC. " + ex.Message);
                }
            }
            else
            {
                retTrocarEmailDto.Email = retPerfilUsuarioUc.Email;
            }
            
            // EnvioEmail runs only when the flag differs, the request asks for "S" and
            // FaturaPorEmailDto is present. Example: stored "N" and requested "S" with details
            // sends the request. Stored "S" and requested "N" sends nothing, and the response
            // still says "S".
            if (!retPerfilUsuarioUc.ReceberFaturaPorEmail.Equals(dto.ReceberFaturaPorEmail))
            {
                if (dto.ReceberFaturaPorEmail.Equals("S") && dto.FaturaPorEmailDto != null)
                {
                    try
                    {
                        // The recipient comes from FaturaPorEmailDto.Email, which can differ from
                        // dto.Email. Observacao and DocumentoImpresso are fixed values.
                        EnvioEmailDTO envioEmailDto = new EnvioEmailDTO
                        {
                            CodigoAtendimentoPai = dto.CodigoAtendimentoPai,
                            Requerente = dto.FaturaPorEmailDto.Requerente,
                            Observacao = " ",
                            Fone = retPerfilUsuarioUc.Fone,
                            Email = dto.FaturaPorEmailDto.Email,
                            DocumentoImpresso = "N",
                            CodigoUc = dto.CodigoUc
                        };

                        retEnvioEmailDto = _aplicCrmEnvioEmail.EnvioEmail(envioEmailDto);
                    }
                    catch (Exception ex)
                    {
                        // At this point both the phone and e-mail changes may exist, and all of
                        // them are undone.
                        RemoverAtualizarDadosGeraisDaUc(retTrocarFoneDto, retTrocarEmailDto, retEnvioEmailDto);

                        throw new Exception("Erro ao atualizar dados gerais da UC. " + ex.Message);
                    }
                }
                else
                {
                    // Any other requested value is not applied, and the response reports the
                    // stored flag.
                    retEnvioEmailDto.ReceberFaturaPorEmail = retPerfilUsuarioUc.ReceberFaturaPorEmail;
                }
            }
            else
            {
                retEnvioEmailDto.ReceberFaturaPorEmail = retPerfilUsuarioUc.ReceberFaturaPorEmail;
            }
   
            // After a successful EnvioEmail, ReceberFaturaPorEmail and its atendimento code are
            // whatever that service returned.
            return new RetAtualizarDadosGeraisDaUcDTO
            {
                Icone = retAvUcDto.Icone,
                Apelido = retAvUcDto.Apelido,
                Fone = retTrocarFoneDto.Fone,
                FoneCelular =  retTrocarFoneDto.FoneCelular,
                CodigoAtendimentoTrocaFone = retTrocarFoneDto.CodigoAtendimento,
                Email = retTrocarEmailDto.Email,
                CodigoAtendimentoTrocaEmail = retTrocarEmailDto.CodigoAtendimento,
                ReceberFaturaPorEmail = retEnvioEmailDto.ReceberFaturaPorEmail,
                CodigoAtendimentoFaturaPorEmail = retEnvioEmailDto.CodigoAtendimento
            };
        }

        /// <summary>
        /// Removes in reverse order of creation: invoice-by-e-mail record and protocol, then e-mail
        /// record and protocol, then phone record and protocol. Each removal is guarded by a
        /// positive id.
        /// </summary>
        private void RemoverAtualizarDadosGeraisDaUc(RetTrocarFoneDTO retTrocarFoneDto, RetTrocarEmailDTO retTrocarEmailDto, RetEnvioEmailDTO retEnvioEmailDto)
        {
            if (retEnvioEmailDto.CodigoSequencia > 0)
            {
                _aplicCrmEnvioEmail.RemoverCrmEnvioEmail(new CrmEnvioEmail { Id = retEnvioEmailDto.CodigoSequencia });
            }
            if (retEnvioEmailDto.CodigoAtendimento > 0)
            {
                _aplicProtocolo.RemoverProtocolo(new Atendimento { Id = retEnvioEmailDto.CodigoAtendimento });
            }
            if (retTrocarEmailDto.CodigoSequencia > 0)
            {
                _aplicCrmTrocaEmail.RemoverCrmTrocaEmail(new CrmTrocaEmail { Id = retTrocarEmailDto.CodigoSequencia });
            }
            if (retTrocarEmailDto.CodigoAtendimento > 0)
            {
                _aplicProtocolo.RemoverProtocolo(new Atendimento { Id = retTrocarEmailDto.CodigoAtendimento });
            }
            if (retTrocarFoneDto.CodigoSequencia > 0)
            {
                _aplicCrmTrocaFone.RemoverCrmTrocaFone(new CrmTrocaFone { Id = retTrocarFoneDto.CodigoSequencia });
            }
            if (retTrocarFoneDto.CodigoAtendimento > 0)
            {
                _aplicProtocolo.RemoverProtocolo(new Atendimento { Id = retTrocarFoneDto.CodigoAtendimento });
            }
        }

        /// <summary>
        /// Any difference in the six address fields sends one TrocarLe with all new values and all
        /// previous ones. The response echoes either the service result or the stored address.
        /// </summary>
        public RetAtualizarDadosDeEntregaDTO AtualizarDadosDeEntrega(AtualizarDadosDeEntregaDTO dto)
        {
            RetTrocarLeDTO retTrocarLeDto = new RetTrocarLeDTO();

            RetBuscarPerfilUsuarioUcDTO retPerfilUsuarioUc = _aplicConsumidor.BuscarPerfilUsuarioUc(dto.CodigoUc);

            // Each field is compared with string.Equals, which is exact and case-sensitive, so a
            // change in case alone counts as a change.
            if (!retPerfilUsuarioUc.NomeMunicipioEnt.Equals(dto.Municipio) || !retPerfilUsuarioUc.CepEnt.Equals(dto.Cep) ||
                !retPerfilUsuarioUc.NomeBairroEnt.Equals(dto.Bairro) || !retPerfilUsuarioUc.EnderecoEnt.Equals(dto.Endereco) ||
                !retPerfilUsuarioUc.ComplementoEnt.Equals(dto.Complemento) || !retPerfilUsuarioUc.UfEnt.Equals(dto.Uf))
            {
                try
                {
                    TrocarLeDTO trocarLeDto = new TrocarLeDTO
                    {
                        CodigoAtendimentoPai = dto.CodigoAtendimentoPai,
                        Uf = dto.Uf,
                        Municipio = dto.Municipio,
                        Cep = dto.Cep,
                        Bairro = dto.Bairro,
                        Complemento = dto.Complemento,
                        Endereco = dto.Endereco,
                        CodigoUc = dto.CodigoUc,
                        Fone = retPerfilUsuarioUc.Fone,
                        UfAnt = retPerfilUsuarioUc.UfEnt,
                        CidadeAnt = retPerfilUsuarioUc.NomeMunicipioEnt,
                        CepAnt = retPerfilUsuarioUc.CepEnt,
                        BairroAnt = retPerfilUsuarioUc.NomeBairroEnt,
                        ComplementoAnt = retPerfilUsuarioUc.ComplementoEnt,
                        EnderecoAnt = retPerfilUsuarioUc.EnderecoEnt
                    };

                    // The assignment only happens if TrocarLe returns, so in the catch below
                    // retTrocarLeDto is still empty.
                    retTrocarLeDto = _aplicCrmTrocaLe.TrocarLe(trocarLeDto);
                }
                catch (Exception ex)
                {
                    // Called only when TrocarLe threw, so its protocol code has not been filled
                    // and the guard in the helper skips removal.
                    RemoverAtualizarDadosDeEntrega(retTrocarLeDto);

                    throw new Exception("Erro ao atualizar dados de entrega da UC. " + ex.Message);
                }
            }
            else
            {
                // Copies the stored address into the response, and CodigoAtendimentoTrocaEntrega
                // stays at its initial value.
                retTrocarLeDto.Uf = retPerfilUsuarioUc.UfEnt;
                retTrocarLeDto.Municipio = retPerfilUsuarioUc.NomeMunicipioEnt; 
                retTrocarLeDto.Cep = retPerfilUsuarioUc.CepEnt;
                retTrocarLeDto.Bairro = retPerfilUsuarioUc.NomeBairroEnt;
                retTrocarLeDto.Complemento = retPerfilUsuarioUc.ComplementoEnt;
                retTrocarLeDto.Endereco = retPerfilUsuarioUc.EnderecoEnt;
            }

            return new RetAtualizarDadosDeEntregaDTO
            {
                Endereco = retTrocarLeDto.Endereco,
                Complemento = retTrocarLeDto.Complemento,
                Bairro = retTrocarLeDto.Bairro,
                Cep = retTrocarLeDto.Cep,
                Municipio = retTrocarLeDto.Municipio,
                Uf = retTrocarLeDto.Uf,
                CodigoAtendimentoTrocaEntrega = retTrocarLeDto.CodigoAtendimento
            };
        }

        /// <summary>
        /// Only the protocol is removed; this helper removes no CRM record.
        /// </summary>
        private void RemoverAtualizarDadosDeEntrega(RetTrocarLeDTO retTrocarLeDto)
        {
            if (retTrocarLeDto.CodigoAtendimento > 0)
            {
                _aplicProtocolo.RemoverProtocolo(new Atendimento { Id = retTrocarLeDto.CodigoAtendimento });
            }
        }

        /// <summary>
        /// Makes three remote reads: the Uc with its consumer name, the invoices of that Uc and
        /// consumer, and the last adimplência year. It returns the distinct invoice years no later
        /// than that year, newest first. Example: invoices in 2021, 2022, 2022 and 2023 with a last
        /// year of 2022 give [2022, 2021].
        /// </summary>
        public RetDadosDeclaracaoQuitacaoDebitosDTO DadosDeclaracaoQuitacaoDebitos(long codigoUc)
        {
            HttpHelperE2Comercial helper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);

            string url = helper.MontaUrlE2Comercial("Uc", "Listar");

            // Fields limits the returned properties; the nested "Consumidor.Nome" is what fills
            // Nome in the result.
            QueryParamsAv queryParamsUc = new QueryParamsAv
            {
                Fields = new List<string> { "Id", "CodigoConsumidor", "Consumidor.Nome" },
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

            var retUc = helper.PostAsync<UseHttpResponse<List<Uc>>, QueryParamsAv>(url, queryParamsUc);

            // The filter is on Id, so at most one row is expected; no match gives null and the
            // exception below.
            Uc uc = retUc.Content.ToList().FirstOrDefault();

            if (uc == null)
            {
                throw new Exception("Erro ao ler dados da UC " + codigoUc + ".");
            }

            string urlFatura = helper.MontaUrlE2Comercial("Fatura", "Listar");

            // All four filters must hold: same Uc, same consumer as the Uc record, Retificado
            // Normal, and NumeroFiscal of at least 0. Only AnoMesOriginal is needed from each
            // invoice.
            QueryParamsAv queryParamsFatura = new QueryParamsAv
            {
                Fields = new List<string> { "Id", "AnoMesOriginal" },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter
                    {
                        Property = "CodigoUc",
                        Operator = "equal",
                        Value = codigoUc
                    },
                    new QueryParamsFilter
                    {
                        Property = "CodigoConsumidor",
                        Operator = "equal",
                        Value = uc.CodigoConsumidor
                    },
                    new QueryParamsFilter
                    {
                        Property = "Retificado",
                        Operator = "equal",
                        Value = EnumRetificado.Normal
                    },
                    new QueryParamsFilter
                    {
                        Property = "NumeroFiscal",
                        Operator = "greaterOrEqual",
                        Value = 0
                    }
                }
            };

            var retFatura = helper.PostAsync<UseHttpResponse<List<Fatura>>, QueryParamsAv>(urlFatura, queryParamsFatura);

            List<Fatura> lstFatura = retFatura.Content.ToList();

            HttpHelperE2AgenciaVirtual helperAv = new HttpHelperE2AgenciaVirtual(_context, _configuracao, 1, 1);

            string urlUltimoAnoAdimplencia = helperAv.MontaUrlE2AgenciaVirtual("Uc", "RecuperarUltimoAnoAdimplencia");

            // The URL carries no Uc or year, so this value does not depend on codigoUc as far as
            // this call goes.
            var retUltimoAnoAdimplencia = helperAv.GetAsync<UseHttpResponse<int>>(urlUltimoAnoAdimplencia);

            int ultimoAnoAdimplencia = retUltimoAnoAdimplencia.Content;

            // Reduces invoices to distinct calendar years; duplicates from several invoices in the
            // same year collapse to one entry.
            List<int> listaAno = lstFatura.Select(x => x.AnoMesOriginal.Year).Distinct().OrderByDescending(x => x).ToList();

            // Drops years after the last adimplência year; an empty invoice list gives an empty
            // ListaAno.
            listaAno = listaAno.Where(ano => ano <= ultimoAnoAdimplencia).OrderByDescending(ano => ano).ToList();

            return new RetDadosDeclaracaoQuitacaoDebitosDTO
            {
                CodigoUc = uc.Id,
                Nome = uc.Consumidor.Nome,
                ListaAno = listaAno
            };
        }

        /// <summary>
        /// Validation runs before any protocol is started, so a request stopped there leaves no
        /// protocol behind. Afterwards a protocol is opened under the parent taken from the token,
        /// filled in, and the PDF is emitted; any failure inside the try removes that protocol.
        /// </summary>
        public RetDeclaracaoQuitacaoDebitosDTO DeclaracaoQuitacaoDebitos(DeclaracaoQuitacaoDebitosDTO dto)
        {
            HttpHelperE2AgenciaVirtual helperAv = new HttpHelperE2AgenciaVirtual(_context, _configuracao, 1, 1);
            HttpHelperE2Comercial helperE2 = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);

            string urlValidaImpressao = helperAv.MontaUrlE2AgenciaVirtual("Uc", "ValidaImpressaoDeclaracaoQuitacaoDebitos");

            ValidaImpressaoDeclaracaoQuitacaoDebitosDTO validaImpressaoDto = new ValidaImpressaoDeclaracaoQuitacaoDebitosDTO
            {
                CodigoUc = dto.CodigoUc,
                Ano = dto.Ano
            };

            // The response is discarded, so this step can only stop the flow by throwing.
            helperAv.PostAsync<object, ValidaImpressaoDeclaracaoQuitacaoDebitosDTO>(urlValidaImpressao, validaImpressaoDto);

            DadosTokenHelper dadosToken = DadosTokenHelper.Dados();

            int codigoProtocoloPai = dadosToken.RecuperarProtocoloPai();

            // From here on the protocol exists, and the catch below is what removes it on failure.
            Atendimento atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.DeclaracaoDeQuitacaoDeDebitos, codigoProtocoloPai);

            try
            {
                // If no row matches, this returns null and reading retConsumidor.Consumidor below
                // throws, which also lands in the catch and removes the protocol.
                DadosConsumidorDeclaracaoQuitacaoDebitosDTO retConsumidor = RecuperarConsumidorDeclaracaoQuitacaoDebitos(helperE2, dto.CodigoUc);

                string urlAtualizarAtendimentoDeclaracaoQuitacaoDebitos = helperAv.MontaUrlE2AgenciaVirtual("Uc", "AtualizarAtendimentoDeclaracaoQuitacaoDebitos");

                AtualizarAtendimentoQuitacaoDebitosDTO atualizarAtendimentoDebitosDto = new AtualizarAtendimentoQuitacaoDebitosDTO
                {
                    CodigoAtendimento = atendimento.Id,
                    CodigoAtendimentoPai = codigoProtocoloPai,
                    CodigoUc = dto.CodigoUc,
                    Descricao = "Impressão da Declaração de quitação de débitos",
                    Procedente = EnumProcedenteAtendimento.NaoSeAplica,
                    Classificacao = 70, // Débito (cód. Indger)
                    SubClassificacao = 29, // Declaração de quitação de débito - Impressão (cód. Indger)
                    CodigoConsumidor = retConsumidor.Consumidor.Id,
                    Requerente = retConsumidor.Consumidor.Nome,
                    InscricaoRequerente = retConsumidor.Consumidor.Inscricao,
                    CodigoTipoServico = 94,
                    ServicoSemUc = "N",
                };

                helperAv.PostAsync<UseHttpResponse<object>, AtualizarAtendimentoQuitacaoDebitosDTO>(urlAtualizarAtendimentoDeclaracaoQuitacaoDebitos, atualizarAtendimentoDebitosDto);
        
                string urlEmissaoDocumentos = helperAv.MontaUrlE2AgenciaVirtual("Uc", "EmissaoDocumentos");

                // For this document type Id carries the requested year, not a record id.
                EmissaoDocumentosDTO emissaoDoc = new EmissaoDocumentosDTO
                {
                    Tipo = EnumTipoDocImpressaoDoc.DeclaracaoQuitacaoDebitos,
                    CodigoUc = dto.CodigoUc, 
                    Id = dto.Ano
                };

                var retornoEmissaoDocumentos = helperAv.PostAsync<UseHttpResponse<RetEmissaoDocumentosDTO>, EmissaoDocumentosDTO>(urlEmissaoDocumentos, emissaoDoc);

                // An empty or blank link is treated as a failure; the exception goes to the catch,
                // so the protocol is removed.
                if (string.IsNullOrEmpty(retornoEmissaoDocumentos.Content.LinkPdf) || string.IsNullOrWhiteSpace(retornoEmissaoDocumentos.Content.LinkPdf))
                {
                    throw new Exception("Erro ao gerar Declaração de quitação de débitos. Link do PDF não gerado.");
                }

                return new RetDeclaracaoQuitacaoDebitosDTO { LinkPdf = retornoEmissaoDocumentos.Content.LinkPdf };
            }
            catch(Exception ex)
            {
                // Every failure in the try, the link check included, is rethrown with the same
                // prefix, and only its message is kept.
                _aplicProtocolo.RemoverProtocolo(atendimento);

                throw new Exception("Erro ao salvar quitação de débitos. " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the first matching row or null; the caller does not check for null.
        /// </summary>
        private DadosConsumidorDeclaracaoQuitacaoDebitosDTO RecuperarConsumidorDeclaracaoQuitacaoDebitos(HttpHelperE2Comercial helper, long codigoUc)
        {
            string url = helper.MontaUrlE2Comercial("Uc", "Listar");

            QueryParamsAv queryParamsUc = new QueryParamsAv
            {
                Fields = new List<string> { "Id", "Consumidor.Id", "Consumidor.Nome", "Consumidor.Inscricao" },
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

            var retConsumidor = helper.PostAsync<UseHttpResponse<List<DadosConsumidorDeclaracaoQuitacaoDebitosDTO>>, QueryParamsAv>(url, queryParamsUc);

            return retConsumidor.Content.ToList().FirstOrDefault();
        }

        /// <summary>
        /// Takes the consumer of the logged user, fetches that consumer's contracts for the Uc, and
        /// emits the PDF for the newest one. A pending contract is then marked as printed, and an
        /// atendimento is recorded unless one already exists for this parent protocol, Uc and
        /// consumer.
        /// </summary>
        public RetEmissaoDocumentosDTO ImpressaoContratoAneel(ImpressaoContratoAneelDTO dto)
        {
            int codigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario();

            HttpHelperE2AgenciaVirtual helperAv = new HttpHelperE2AgenciaVirtual(_context, _configuracao, 1, 1);

            string url = helperAv.MontaUrlE2AgenciaVirtual("ContratoAdesaoImpressao", "GetContratosAdesao");
            string queryString = $"?CodigoUc={dto.CodigoUc}&CodigoConsumidor={codigoConsumidor}";

            var ret = helperAv.GetAsync<UseHttpResponse<List<ContratoAdesaoImpressaoDTO>>>(url + queryString);

            List<ContratoAdesaoImpressaoDTO> lstContratos = ret.Content;
            
            // Both a null and an empty list end here, so the ordering below always has at least
            // one contract.
            if (lstContratos == null || !lstContratos.Any())
            {
                throw new Exception("Nenhum contrato pendente de impressão encontrado.");
            }

            // Most recent by DataHora; ties keep the order in which the service returned them.
            ContratoAdesaoImpressaoDTO contratoMaisRecente = lstContratos.OrderByDescending(x => x.DataHora).FirstOrDefault();

            // FaturaDebito origin maps to ContratoAneelFaturaDebito and any other origin maps to
            // ContratoAneelProposta; Id carries CodigoProcesso.
            EmissaoDocumentosDTO emissaoDoc = new EmissaoDocumentosDTO
            {
                CodigoUc = dto.CodigoUc,
                Id = contratoMaisRecente.CodigoProcesso,
                Tipo = contratoMaisRecente.OrigemContrato == EnumContratoAdesaoImpressaoOrigemContrato.FaturaDebito ? EnumTipoDocImpressaoDoc.ContratoAneelFaturaDebito : EnumTipoDocImpressaoDoc.ContratoAneelProposta
            };
            
            string urlEmissaoDocumentos = helperAv.MontaUrlE2AgenciaVirtual("Uc", "EmissaoDocumentos");

            var retornoEmissaoDocumentos = helperAv.PostAsync<UseHttpResponse<RetEmissaoDocumentosDTO>, EmissaoDocumentosDTO>(urlEmissaoDocumentos, emissaoDoc);

            // The contract is confirmed and the atendimento saved only after a usable link exists,
            // so a failed emission changes nothing remotely.
            if (string.IsNullOrEmpty(retornoEmissaoDocumentos.Content.LinkPdf) || string.IsNullOrWhiteSpace(retornoEmissaoDocumentos.Content.LinkPdf))
            {
                throw new Exception("Erro ao gerar documento. Link do PDF não gerado.");
            }

            // Reprinting a contract that is no longer pending skips the confirmation.
            if (contratoMaisRecente.ContratoImpresso.Equals(EnumContratoImpressoContratoAdesaoImpressao.Pendente))
            {
                this.ConfirmarImpressaoContratoAneel(helperAv, contratoMaisRecente.CodigoSequencial);
            }

            DadosTokenHelper dadosToken = DadosTokenHelper.Dados();
            int codigoProtocoloPai = dadosToken.RecuperarProtocoloPai();

            // Stops repeated prints in the same parent protocol from creating duplicate
            // atendimentos.
            if (!ExisteAtendimentoImpressaoContratoAneel(codigoProtocoloPai, dto.CodigoUc, codigoConsumidor))
            {
                SalvarAtendimentoContratoAneel(helperAv, dto.CodigoUc, codigoConsumidor, codigoProtocoloPai);
            }

            // Returns the whole emission result, not just the link.
            return retornoEmissaoDocumentos.Content;
        }

        /// <summary>
        /// Marks the contract identified by its sequential id as printed; the response is
        /// discarded.
        /// </summary>
        private void ConfirmarImpressaoContratoAneel(HttpHelperE2AgenciaVirtual helperAv, int codigoSequencial)
        {           
            string url = helperAv.MontaUrlE2AgenciaVirtual("ContratoAdesaoImpressao", "ConfirmarImpressaoContratoAneel");

            ConfirmarImpressaoContratoAneelDTO dtoConfirmar = new ConfirmarImpressaoContratoAneelDTO
            {
                Id = codigoSequencial
            };

            helperAv.PostAsync<UseHttpResponse<RetEmissaoDocumentosDTO>, ConfirmarImpressaoContratoAneelDTO>(url, dtoConfirmar);
        }

        /// <summary>
        /// Starts a protocol and fills it with the printing data. On failure the protocol is
        /// removed, and the error is rethrown with a fixed prefix.
        /// </summary>
        private void SalvarAtendimentoContratoAneel(HttpHelperE2AgenciaVirtual helperAv, long codigoUc, int codigoConsumidor, int codigoAtendimentoPai)
        {
            // Starts as null so the catch removes a protocol only if IniciaProtocolo actually
            // returned one.
            Atendimento atendimento = null;
            try
            {
                atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.ImpressaoContratoAneel, codigoAtendimentoPai);

                // A consumer that is not found gives null here, and reading dadosConsumidor.Nome
                // below throws into the catch.
                DadosConsumidorContratoAneelDTO dadosConsumidor = RecuperarConsumidorContratoAneel(codigoConsumidor);

                string urlAtualizarAtendimentoImpressaoContratoAneel = helperAv.MontaUrlE2AgenciaVirtual("ContratoAdesaoImpressao", "AtualizarAtendimentoImpressaoContratoAneel");
                                
                AtualizarAtendimentoImpressaoContratoAneelDTO atualizarAtendimentoContratoAneelDto = new AtualizarAtendimentoImpressaoContratoAneelDTO
                {
                    CodigoAtendimento = atendimento.Id,
                    CodigoAtendimentoPai = codigoAtendimentoPai,
                    CodigoUc = codigoUc,
                    Classificacao = 70, // Serviço para cliente (cód. Indger)                   
                    SubClassificacao = 10, // Impressão de 2ª via (cód. Indger)                 
                    Detalhe = 10, // Atendimento Geral (cód. Indger)                   
                    Descricao = "Impressão do contrato ANEEL",
                    Procedente = EnumProcedenteAtendimento.NaoSeAplica,
                    CodigoConsumidor = codigoConsumidor,
                    Requerente = dadosConsumidor.Nome,
                    InscricaoRequerente = dadosConsumidor.Inscricao,
                    ServicoSemUc = "N",
                    CodigoTipologia = 10199, // Impressão de 2ª via de contrato (cód. Tipologia co_tpg)                  
                    CodigoTipoServicoIndger = 99, // Impressão de 2ª via (cód. Indger tb_tds)
                };

                helperAv.PostAsync<UseHttpResponse<object>, AtualizarAtendimentoImpressaoContratoAneelDTO>(urlAtualizarAtendimentoImpressaoContratoAneel, atualizarAtendimentoContratoAneelDto);
            }
            catch(Exception ex)
            {
                if (atendimento != null)
                {
                    _aplicProtocolo.RemoverProtocolo(atendimento);
                }
                throw new Exception("Erro ao salvar Atendimento de Impressão do Contrato ANEEL. " + ex.Message);
            }
        }

        /// <summary>
        /// Garante que só serão salvos os protocolos de impressão do contrato ANEEL caso ainda não existam para a Uc.
        /// </summary>
        private bool ExisteAtendimentoImpressaoContratoAneel(int protocoloPai, long codigoUc, int codigoConsumidor)
        {
            HttpHelperE2Comercial helper = new HttpHelperE2Comercial(_context, _configuracao);

            string url = helper.MontaUrlE2Comercial("Atendimento", "Listar");

            // All five filters are combined with And. The Descricao text and tipologia 10199 match
            // what SalvarAtendimentoContratoAneel writes, so this finds atendimentos created by
            // that method.
            QueryParamsAv queryParams = new QueryParamsAv
            {
                Fields = new List<string> { "Id", "CodigoAtendimentoPai", "Descricao", "CodigoTipologia", "CodigoConsumidor", "CodigoUc" },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter
                    {
                        Property = "CodigoAtendimentoPai",
                        Operator = "equal",
                        Value = protocoloPai,
                        And = true
                    },
                    new QueryParamsFilter
                    {
                        Property = "Descricao",
                        Operator = "containsall",
                        Value = "contrato ANEEL",
                        And = true
                    },
                    new QueryParamsFilter
                    {
                        Property = "CodigoTipologia",
                        Operator = "equal",
                        Value = 10199,
                        And = true
                    },
                    new QueryParamsFilter
                    {
                        Property = "CodigoConsumidor",
                        Operator = "equal",
                        Value = codigoConsumidor,
                        And = true
                    },
                    new QueryParamsFilter
                    {
                        Property = "CodigoUc",
                        Operator = "equal",
                        Value = codigoUc,
                        And = true
                    }
                }
            };

            // Only the number of rows returned is used, not their contents.
            var ret = helper.PostAsync<UseHttpResponse<List<ExisteAtendimentoTaxasTarifasDTO>>, QueryParamsAv>(url, queryParams);

            return ret.Content.Count() > 0;
        }

        /// <summary>
        /// Returns the first consumer with that Id, or null when none matches.
        /// </summary>
        private DadosConsumidorContratoAneelDTO RecuperarConsumidorContratoAneel(int codigoConsumidor)
        {
            HttpHelperE2Comercial helper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);

            string url = helper.MontaUrlE2Comercial("Consumidor", "Listar");

            QueryParamsAv queryParamsConsumidor = new QueryParamsAv
            {
                Fields = new List<string> { "Id", "Nome", "Inscricao" },
                Filters = new List<QueryParamsFilter>
                {
                    new QueryParamsFilter
                    {
                        Property = "Id",
                        Operator = "equal",
                        Value = codigoConsumidor
                    }
                }
            };

            var retConsumidor = helper.PostAsync<UseHttpResponse<List<DadosConsumidorContratoAneelDTO>>, QueryParamsAv>(url, queryParamsConsumidor);

            return retConsumidor.Content.ToList().FirstOrDefault();
        }

        /// <summary>
        /// Makes one remote call per atendimento of the logged user and concatenates the documents
        /// in atendimento order. An empty atendimento list gives an empty result without contacting
        /// the document endpoint.
        /// </summary>
        public List<VUseDocs> ListarDocumentos()
        {
            HttpHelperE2Comercial helperE2 = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);

            List<ResBuscaAtendimentosComAnexos> listaAtendimento = this.BuscaAtendimentosComAnexos();

            string urlE2 = helperE2.MontaUrlE2Comercial("VUseDocs", "ListarDocumentosAtendimento");

            List<VUseDocs> listaDocumentoCompleta = new List<VUseDocs>();
            foreach (var atendimento in listaAtendimento)
            {
                // Asks for up to 9999 documents per atendimento in a single page, with no extra
                // filters.
                RecuperarDocsAtendimentoDTO dto = new RecuperarDocsAtendimentoDTO
                {
                    Fields = new List<string> { "Id", "Titulo", "DataCriacao", "NomeArquivo", "ExtensaoArquivo", "Tipo" },
                    Filters = new List<QueryParamsFilter>(),
                    CodigoAtendimento = atendimento.CodigoAtendimento,
                    Limit = 9999,
                    Start = 1,
                    Page = 1
                };

                var ret = helperE2.PostAsync<UseHttpResponse<List<VUseDocs>>, RecuperarDocsAtendimentoDTO>(urlE2, dto);
                listaDocumentoCompleta.AddRange(ret.Content.ToList());
            }

            return listaDocumentoCompleta;
        }

        /// <summary>
        /// Allows the download only if the id is among the documents of the logged user's
        /// atendimentos, which means a full ListarDocumentos run before each download.
        /// </summary>
        public byte[] DownloadDocumento(int codigoDoc)
        {
            if (!ListarDocumentos().Where(x => x.Id == codigoDoc).Any())
            {
                throw new Exception("Usuário do documento informado não está logado.");
            }

            HttpHelperE2Comercial helperE2 = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);

            string urlE2 = helperE2.MontaUrlE2Comercial("VUseDocs", "VisualizarAnexo");

            // The file body arrives as the raw bytes in Content and is returned unchanged.
            var arquivoDownload = helperE2.PostAsync<UseHttpResponse<byte[]>, CodigoDTO>(urlE2, new CodigoDTO { Codigo = codigoDoc });

            return arquivoDownload.Content;
        }

        private List<ResBuscaAtendimentosComAnexos> BuscaAtendimentosComAnexos()
        {
            /**
             * Aqui obrigatoriamente
             * tem que usar o
             * helperAv
             */
            HttpHelperE2AgenciaVirtual helperAv = new HttpHelperE2AgenciaVirtual(_context, _configuracao, 1, 1);

            // The atendimentos are looked up by the inscrição of the logged user, which ties both
            // listing and download to that user.
            string inscricaoUsuario = _usuarios.BuscarInscricaoUsuario();

            string url = helperAv.MontaUrlE2AgenciaVirtual("Uc", "BuscaAtendimentosComAnexos");
            string urlInscricao = $"?inscricaoConsumidor={inscricaoUsuario}";

            var ret = helperAv.GetAsync<UseHttpResponse<List<ResBuscaAtendimentosComAnexos>>>(url + urlInscricao);

            return ret.Content;
        }

        /// <summary>
        /// Reads the ControleVctoGrupoFat setting. "N" returns the general list of due days, "S"
        /// returns the active due days of the given grupo fat, and any other value throws.
        /// </summary>
        public List<RetDiasVencDTO> RecuperarVencimentos(int codigoGrupoFat)
        {
            HttpHelperE2Comercial helperE2 = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            string url = helperE2.MontaUrlE2Comercial("ParamComOutros", "Listar");

            QueryParamsAv queryParams = new QueryParamsAv()
            {
                Fields = new List<string> { "ControleVctoGrupoFat" }
            };

            // Only the first parameter row is read.
            string vencPorGrupoFat = helperE2.PostAsync<UseHttpResponse<List<ControleVencimentoDTO>>, QueryParamsAv>(url, queryParams).Content.ToList().FirstOrDefault().ControleVctoGrupoFat;
            if (vencPorGrupoFat.Equals("N"))
            {
                // DiaVencimento 0 is passed as the filter value for the general lookup.
                return _aplicDiasVenc.BuscarDiasVencimento(new CarregarInformacoesDiasVenc
                {
                    DiaVencimento = 0
                });
            }
            else if (vencPorGrupoFat.Equals("S"))
            {
                string url2 = helperE2.MontaUrlE2Comercial("DiasVencGrupoFat", "Listar");

                // The two filters are combined with And: rows of this grupo fat, limited to due
                // days whose Ativo is "S".
                QueryParamsAv queryParams2 = new QueryParamsAv()
                {
                    Fields = new List<string> { "DiasVenc" },
                    Filters = new List<QueryParamsFilter>()
                    {
                        new QueryParamsFilter()
                        {
                            Property = "CodigoGrupoFat",
                            Operator = "equal",
                            Value = codigoGrupoFat,
                            And = true
                        },
                        new QueryParamsFilter()
                        {
                            Property = "DiasVenc.Ativo",
                            Operator = "equal",
                            Value = "S"
                        }
                    }
                };

                // Each row is a dictionary keyed by "DiasVenc", and that object's Id becomes the
                // due day. A row without that key throws KeyNotFoundException.
                return helperE2.PostAsync<UseHttpResponse<List<Dictionary<string, DiasVenc>>>, QueryParamsAv>(url2, queryParams2).Content.Select(x => new RetDiasVencDTO { DiaVencimento = x["DiasVenc"].Id }).ToList();
            }
            else
            {
                throw new Exception("Erro ao buscar Grupo Fat");
            }
        }
   
        /// <summary>
        /// Looks up a user by exact e-mail and returns the first match, or null when none is found.
        /// </summary>
        public PerfilUsuarioSemUc RecuperarPerfilUsuarioSemUc(string email)
        {
            HttpHelperE2AgenciaVirtual helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao, 1, 1);

            string url = helper.MontaUrlE2AgenciaVirtual("Usuarios", "");
            string urlWhere = "?page=1&start=0&limit=1&filter=" + Uri.EscapeDataString(JsonConvert.SerializeObject(new[] { new { property = "Email", @operator = "equal", value = email, and = true } }));
            return helper.GetAsync<UseHttpResponse<List<PerfilUsuarioSemUc>>>(url + urlWhere).Content.FirstOrDefault();
        }        
    }
}
