/*
 * Social sign-in providers numbered from 0, while EnumTipoInscricao and EnumValidacaoToken start
 * at 1.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public enum ProviderType
    {
        [Descricao("Google")]
        Google = 0,

        [Descricao("Facebook")]
        Facebook = 1,

        [Descricao("Apple")]
        Apple = 2
    }
}
