/*
 * Zero is NaoRealizarRegistro, so the default value selects that option. The member
 * RegistraEmProdução uses a non-ASCII identifier.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumRegistrarNf3e
    {
        [Descricao("Não realizar registro")]
        NaoRealizarRegistro = 0,

        [Descricao("Registra em produção")]
        RegistraEmProdução = 1,

        [Descricao("Período de homologação")]
        PeriodoDeHomologacao = 2
    }
}
