/*
 * The two members are numbered 1 and 2, so 0 is not a named member.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumOrigemLogsConexao
    {
        [Descricao("Agência virtual")]
        AgenciaVirtual = 1,

        [Descricao("Link externo")]
        LinkExterno = 2
    }
}
