/*
 * Four members are numbered 1 to 4, each with a Descricao label; 0 matches no member, so an unset
 * value is not GeracaoNaPropriaUc.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumModalidadeMicroGeracao
    {
        [Descricao("Geração na própria UC")]
        GeracaoNaPropriaUc = 1,

        [Descricao("Condomínio")]
        Condominio = 2,

        [Descricao("Autoconsumo remoto")]
        AutoconsumoRemoto = 3,

        [Descricao("Geração compartilhada")]
        GeracaoCompartilhada = 4
    }
}
