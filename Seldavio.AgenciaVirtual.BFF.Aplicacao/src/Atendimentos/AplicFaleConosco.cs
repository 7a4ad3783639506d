/*
 * Registers contact-form messages (questions, compliments, complaints and suggestions) as CRM
 * tickets. Each public method opens a protocol of the matching type under the caller's parent
 * ticket. It also looks up the current user's consumer code and registration. It then posts one
 * record to the resource's Salvar endpoint on E2Comercial. Unlike the Crm* classes, nothing here
 * is caught or returned, so any failure reaches the caller. The creation time comes from the
 * request DTO rather than the server clock.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos.FaleConosco;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Atendimentos {
    public class AplicFaleConosco : IAplicFaleConosco {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicProtocolo _aplicProtocolo;
        /// <summary>
        /// Supplies the consumer code that is attached to each record; it is called without
        /// arguments.
        /// </summary>
        private readonly IAplicConsumidor _aplicConsumidor;
        /// <summary>
        /// Supplies the registration (Inscricao) stored on every record; it is also called without
        /// arguments.
        /// </summary>
        private readonly IAplicUsuarios _aplicUsuarios;

        public AplicFaleConosco(IConfiguration configuracao, IHttpContextAccessor context, IAplicProtocolo protocolo, IAplicConsumidor aplicConsumidor, IAplicUsuarios aplicUsuarios) {
            _configuracao = configuracao;
            _context = context;
            _aplicProtocolo = protocolo;
            _aplicConsumidor = aplicConsumidor;
            _aplicUsuarios = aplicUsuarios;
        }

        /// <summary>
        /// The protocol is opened before the user lookups. If one of those lookups throws, the
        /// protocol already exists and no CrmDuvidas record is posted. The question text goes into
        /// Observacao.
        /// </summary>
        public void CriarDuvida(CriarDuvidaDTO dto) {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2Comercial("CrmDuvidas", "Salvar");          

            var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.Duvidas, dto.CodigoAtendimentoPai);                   

            var codigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario();
            var inscricao = _aplicUsuarios.BuscarInscricaoUsuario();

            var faleConosco = new FaleConoscoDTO {
                Requerente = dto.NomeRequerente,
                Email = dto.Email,
                Fone = dto.Telefone,
                Observacao = dto.Duvida,
                UsuarioAnalise = " ",
                Status = EnumStatusAtendWeb.Incluso,                
                CodigoAtendimento = atendimento.Id,
                DataHora = dto.DataHora,
                Inscricao = inscricao
            };

            // A code of zero or less is left out, so the DTO's CodigoConsumidor keeps its default.
            // For example, a return of 0 sends no consumer code, while 42 sends 42.
            if (codigoConsumidor > 0)
                faleConosco.CodigoConsumidor = codigoConsumidor;

            httpHelper.PostAsync<UseHttpResponse<object>, object>(url, faleConosco);
        }

        /// <summary>
        /// Same sequence as CriarDuvida against the CrmElogios resource with the Elogios protocol
        /// type. The compliment text is stored as Observacao.
        /// </summary>
        public void CriarElogio(CriarElogioDTO dto) {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2Comercial("CrmElogios", "Salvar");
                        
            var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.Elogios, dto.CodigoAtendimentoPai);

            var codigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario();
            var inscricao = _aplicUsuarios.BuscarInscricaoUsuario();

            var faleConosco = new FaleConoscoDTO {
                Requerente = dto.NomeRequerente,
                Email = dto.Email,
                Fone = dto.Telefone,
                Observacao = dto.Elogio,
                UsuarioAnalise = " ",
                Status = EnumStatusAtendWeb.Incluso,                
                CodigoAtendimento = atendimento.Id,
                DataHora = dto.DataHora,
                Inscricao = inscricao
            };

            if (codigoConsumidor > 0)
                faleConosco.CodigoConsumidor = codigoConsumidor;

            httpHelper.PostAsync<UseHttpResponse<object>, object>(url, faleConosco);
        }

        /// <summary>
        /// Complaints, unlike questions and compliments, also carry CodigoUc and CodigoLogin from
        /// the request. Their Tipo is always the fixed string "15", whatever the caller sends.
        /// </summary>
        public void CriarReclamacao(CriarReclamacaoDTO dto) {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2Comercial("CrmReclamacoes", "Salvar");            

            var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.Reclamacoes, dto.CodigoAtendimentoPai);

            var codigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario();
            var inscricao = _aplicUsuarios.BuscarInscricaoUsuario();

            var faleConosco = new FaleConoscoDTO {
                Requerente = dto.NomeRequerente,
                Email = dto.Email,
                Fone = dto.Telefone,
                Observacao = dto.Reclamacao,
                UsuarioAnalise = " ",
                Status = EnumStatusAtendWeb.Incluso,
                Tipo = "15",
                CodigoAtendimento = atendimento.Id,
                CodigoUc = dto.CodigoUc,
                CodigoLogin = dto.CodigoLogin,
                DataHora = dto.DataHora,
                Inscricao = inscricao
            };

            if (codigoConsumidor > 0)
                faleConosco.CodigoConsumidor = codigoConsumidor;

            httpHelper.PostAsync<UseHttpResponse<object>, object>(url, faleConosco);
        }

        /// <summary>
        /// Posts to the same CrmReclamacoes endpoint as CriarReclamacao, but the body is an
        /// anonymous object. Status is cast to int, so it is serialized as a number. Tipo comes
        /// from the request's TipoReclamacao. CodigoConsumidor is always included, even when the
        /// lookup returns zero or less. The consumer lookup runs before the protocol is opened, so
        /// a failing lookup opens no protocol.
        /// </summary>
        public void CriarReclamacaoBff(CriarReclamacaoDTO dto) {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2Comercial("CrmReclamacoes", "Salvar");

            var codigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario();
            var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.Reclamacoes, dto.CodigoAtendimentoPai);
            var inscricao = _aplicUsuarios.BuscarInscricaoUsuario();

            var body =  new {
                Requerente = dto.NomeRequerente,
                Email = dto.Email,
                Fone = dto.Telefone,
                Observacao = dto.Reclamacao,
                UsuarioAnalise = " ",
                Status = (int)EnumStatusAtendWeb.Incluso,
                Tipo = dto.TipoReclamacao,
                CodigoAtendimento = atendimento.Id,
                CodigoUc = dto.CodigoUc,
                CodigoLogin = dto.CodigoLogin,
                DataHora = dto.DataHora,
                CodigoConsumidor = codigoConsumidor,
                Inscricao = inscricao
            };

            httpHelper.PostAsync<UseHttpResponse<object>, object>(url, body);
        }

        /// <summary>
        /// Same sequence as CriarDuvida against the CrmSugestoes resource with the Sugestoes
        /// protocol type; the suggestion text goes into Observacao.
        /// </summary>
        public void CriarSugestao(CriarSugestaoDTO dto) {
            var httpHelper = new HttpHelperE2Comercial(_context, _configuracao, 1, 1);
            var url = httpHelper.MontaUrlE2Comercial("CrmSugestoes", "Salvar");            
                                            
            var atendimento = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.Sugestoes, dto.CodigoAtendimentoPai);
            var codigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario();
            var inscricao = _aplicUsuarios.BuscarInscricaoUsuario();

            var faleConosco = new FaleConoscoDTO {
                Requerente = dto.NomeRequerente,
                Email = dto.Email,
                Fone = dto.Telefone,
                Observacao = dto.Sugestao,
                UsuarioAnalise = " ",
                Status = EnumStatusAtendWeb.Incluso,                
                CodigoAtendimento = atendimento.Id,
                DataHora = dto.DataHora,
                Inscricao = inscricao
            };

            // As in the other FaleConoscoDTO methods, the consumer code is sent only when it is
            // positive.
            if (codigoConsumidor > 0)
                faleConosco.CodigoConsumidor = codigoConsumidor;

            httpHelper.PostAsync<UseHttpResponse<object>, object>(url, faleConosco);
        }
    }
}
