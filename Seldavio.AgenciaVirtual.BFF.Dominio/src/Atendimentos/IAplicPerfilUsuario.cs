/*
 * Update and declaration calls take request DTOs and return matching Ret…DTO results. The lookups
 * are keyed by a long codigoUc, an int codigoGrupoFat or an email string.
 */
using System.Collections.Generic;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicPerfilUsuario
    {
        RetAtualizarDadosDaContaDeEnergiaDTO AtualizarDadosDaContaDeEnergia(AtualizarDadosDaContaDeEnergiaDTO dto);
        RetAtualizarDadosGeraisDaUcDTO AtualizarDadosGeraisDaUc(AtualizarDadosGeraisDaUcDTO dto);
        RetAtualizarDadosDeEntregaDTO AtualizarDadosDeEntrega(AtualizarDadosDeEntregaDTO dto);
        RetDadosDeclaracaoQuitacaoDebitosDTO DadosDeclaracaoQuitacaoDebitos(long codigoUc);
        RetDeclaracaoQuitacaoDebitosDTO DeclaracaoQuitacaoDebitos(DeclaracaoQuitacaoDebitosDTO dto);
        /// <summary>
        /// This is the only parameterless member, and it returns a List of VUseDocs.
        /// </summary>
        List<VUseDocs> ListarDocumentos();
        /// <summary>
        /// Returns the document content as a raw byte array, chosen by an int code.
        /// </summary>
        byte[] DownloadDocumento(int codigoDoc);
        List<RetDiasVencDTO> RecuperarVencimentos(int codigoGrupoFat);
        PerfilUsuarioSemUc RecuperarPerfilUsuarioSemUc(string email);
        RetEmissaoDocumentosDTO ImpressaoContratoAneel(ImpressaoContratoAneelDTO dto);
    }
}
