using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    /// <summary>
    /// Status codes are spaced by 5 (1, 5, 10, 15, 20); keep stored values as they are.
    /// </summary>
    public enum EnumStatusAtendWeb
    {
        [Descricao("Solicitado")]
        Solicitado = 1,

        [Descricao("Em análise")]
        EmAnalise = 5,

        [Descricao("Aprovado")]
        Aprovado = 10,

        [Descricao("Reprovado")]
        Reprovado = 15,

        [Descricao("Cancelado")]
        Cancelado = 20
    }
}
