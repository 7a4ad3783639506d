/*
 * Contract returning a list of HistoricoSolicitacoesDTO; qtdServicos is required, while the unit
 * and consumer codes may be null.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.HistoricosDeSolicitacoes
{
    public interface IAplicHistoricoSolicitacoes
    {
        List<HistoricoSolicitacoesDTO> RecuperarHistoricoSolicitacoes(int qtdServicos, long? codigoUc, int? codigoConsumidor);
    }
}
