/*
 * Request and process codes, the same pair AtualizarAtendimentoCrmSolicitacoesDTO carries as
 * CodigoSolicitacao and CodigoProcesso.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetInsereSolicitacaoCrmSolicitacoesDTO
    {
        public int CodigoSolicitacao { get; set; }

        public int CodigoProcesso { get; set; }
    }
}
