/*
 * Opens disconnection requests (Desligar) and contract terminations (EncerramentoDeContrato) as
 * service protocols. Both start a protocol through IAplicProtocolo and save a CRM disconnection
 * record tied to its Id, with the user's inscription. If that save fails, they remove the protocol
 * and rethrow. They then upload a meter photo to the Uc InserirDocsServicos endpoint when one is
 * supplied. Only Desligar checks the requested date, and it does so before any protocol exists.
 * Both return the protocol Atendimento.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio;
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.Desligamentos;
using Seldavio.E2.PainelNF3e.Dominio.Infra.DTOs;
using Seldavio.NetCore.Infra.Base.Integracao;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Desligamentos
{
    public class AplicDesligamentos : IAplicDesligamentos
    {
        private readonly IConfiguration _configuracao;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicConsumidor _aplicConsumidor;
        private readonly IAplicProtocolo _aplicProtocolo;
        private readonly IAplicCrmDesligamento _aplicCrmDesligamento;
        private readonly IAplicUsuarios _usuarios;

        public AplicDesligamentos(
            IConfiguration configuracao,
            IHttpContextAccessor context,
            IAplicConsumidor aplicConsumidor,
            IAplicProtocolo aplicProtocolo,
            IAplicCrmDesligamento aplicCrmDesligamento,
            IAplicUsuarios usuarios)
        {
            _configuracao = configuracao;
            _context = context;
            _aplicConsumidor = aplicConsumidor;
            _aplicProtocolo = aplicProtocolo;
            _aplicCrmDesligamento = aplicCrmDesligamento;
            _usuarios = usuarios;
        }

        /// <summary>
        /// Accepts dates from the start of today through today plus 30 days. DateTime.Today carries
        /// no time, so with today as day D, a value on D+30 at 00:00 passes, but D+30 at 10:00 is
        /// later than the limit and throws.
        /// </summary>
        private void DataDeveSerSuperiorAtualEInferiorA30Dias(DateTime data)
        {
            var hoje = DateTime.Today;

            if (data < hoje) throw new Exception("Não é possível solicitar desligamento com a data inferior à data atual!");
            else if (data > hoje.AddDays(30)) throw new Exception("Não é possível solicitar desligamento para essa data, limite permitido de até 30 dias!");
        }

        public Atendimento Desligar(InserirDesligamentoDTO dto)
        {
            // Runs before IniciaProtocolo, so a rejected date leaves no protocol behind.
            DataDeveSerSuperiorAtualEInferiorA30Dias(dto.DataDesligamento);

            var protocolo = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.Desligamento, dto.CodigoAtendimentoPai);

            try
            {
                // Only a phone containing non-space text is added to Observacao, as a Telefone
                // prefix ending in a period and a space, ahead of Descricao.
                string fone = !string.IsNullOrEmpty(dto.Telefone) && !string.IsNullOrWhiteSpace(dto.Telefone) ? $"Telefone: {dto.Telefone}. " : string.Empty;
                // A missing cellphone is sent as a single space rather than null or empty.
                var celular = !string.IsNullOrEmpty(dto.Celular) ? dto.Celular : " ";
                var inscricao = _usuarios.BuscarInscricaoUsuario();
                // The CRM record is linked to the new protocol through CodigoAtendimento.
                // DesligamentoProgramado S marks this path, against N in EncerramentoDeContrato.
                _aplicCrmDesligamento.SalvarCrmDesligamento(new SalvarCrmDesligamentoDTO()
                {
                    CodigoAtendimento = protocolo.Id,
                    Requerente = dto.Nome,
                    Observacao = $"{fone}{dto.Descricao}",
                    DataDesligamento = dto.DataDesligamento,
                    Fone = celular,
                    CodigoUc = dto.CodigoUc,
                    LeituraKwh = (decimal)dto.LeituraAtualKwh,
                    DesligamentoProgramado = "S",
                    Inscricao = inscricao
                });
            }
            catch (Exception ex)
            {
                // Removes the protocol so a failed CRM save or inscription lookup does not leave
                // an orphan. The rethrown exception keeps only the inner message, prefixed with
                // Erro ao salvar Desligamento.
                _aplicProtocolo.RemoverProtocolo(protocolo);
                throw new Exception($"Erro ao salvar Desligamento. {ex.Message}");
            }

            // The photo is optional. When present, it is read into a byte array and filed against
            // the same protocol Id and the logged-in user's consumer code.
            if (dto.FotoMedidor != null)
            {
                var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);
                
                var url = helper.MontaUrlE2AgenciaVirtual("Uc", "InserirDocsServicos");

                var dtoFoto = new InserirDocsDTO()
                {
                    Titulo = "Foto do medidor",
                    NomeArquivo = dto.FotoMedidor.FileName,
                    CodigoAtendimento = protocolo.Id,
                    CodigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario(),
                    Foto = helper.ConvertIFormFileToByteArray(dto.FotoMedidor)
                };

                // The upload completes before the protocol is returned; a failed one throws, and
                // the protocol, already saved to the CRM, stays.
                helper.PostAsync<UseHttpResponse<object>, InserirDocsDTO>(url, dtoFoto);
            }

            return protocolo;
        }

        /// <summary>
        /// Same flow as Desligar, but without the date check. It sends a fixed DataDesligamento,
        /// DesligamentoProgramado N, and a reading of 0 when LeituraAtualKwh is null.
        /// </summary>
        public Atendimento EncerramentoDeContrato(InserirEncerramentoDeContratoDTO dto)
        {
            var protocolo = _aplicProtocolo.IniciaProtocolo(EnumTipoAtendWeb.Desligamento, dto.CodigoAtendimentoPai);

            try
            {
                // Unlike in Desligar, the phone prefix here has no period, only a trailing space.
                string fone = !string.IsNullOrEmpty(dto.Telefone) && !string.IsNullOrWhiteSpace(dto.Telefone) ? $"Telefone: {dto.Telefone} " : string.Empty;
                var celular = !string.IsNullOrEmpty(dto.Celular) ? dto.Celular : " ";
                var inscricao = _usuarios.BuscarInscricaoUsuario();
                _aplicCrmDesligamento.SalvarCrmDesligamento(new SalvarCrmDesligamentoDTO()
                {
                    CodigoAtendimento = protocolo.Id,
                    Requerente = dto.Nome,
                    Observacao = $"{fone}{dto.Descricao}",
                    DataDesligamento = new DateTime(1900, 1, 1),
                    Fone = celular,
                    CodigoUc = dto.CodigoUc,
                    LeituraKwh = (decimal)dto.LeituraAtualKwh.GetValueOrDefault(),
                    DesligamentoProgramado = "N",
                    Inscricao = inscricao
                });
            }
            catch (Exception ex)
            {
                _aplicProtocolo.RemoverProtocolo(protocolo);
                throw new Exception($"Erro ao salvar Desligamento. {ex.Message}");
            }

            // The upload sits after the try block, so if it fails, neither the protocol nor the
            // CRM record saved above is removed.
            if (dto.FotoMedidor != null)
            {
                var helper = new HttpHelperE2AgenciaVirtual(_context, _configuracao);

                var url = helper.MontaUrlE2AgenciaVirtual("Uc", "InserirDocsServicos");

                var dtoFoto = new InserirDocsDTO()
                {
                    Titulo = "Foto do medidor",
                    NomeArquivo = dto.FotoMedidor.FileName,
                    CodigoAtendimento = protocolo.Id,
                    CodigoConsumidor = _aplicConsumidor.BuscarCodigoConsumidorUsuario(),
                    Foto = helper.ConvertIFormFileToByteArray(dto.FotoMedidor)
                };

                helper.PostAsync<UseHttpResponse<object>, InserirDocsDTO>(url, dtoFoto);
            }

            return protocolo;
        }
    }
}
