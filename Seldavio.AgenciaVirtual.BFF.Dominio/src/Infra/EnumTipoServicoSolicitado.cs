/*
 * Three members are numbered 1 to 3, each labeled by a Descricao matching its own name.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumTipoServicoSolicitado
    {
        [Descricao("Atendimento")]
        Atendimento = 1,

        [Descricao("Processo")]
        Processo = 2,

        [Descricao("Solicitacao")]
        Solicitacao = 3
    }
}
