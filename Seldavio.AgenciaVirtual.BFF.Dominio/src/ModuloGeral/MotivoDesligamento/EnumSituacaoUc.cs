using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.MotivoDesligamento
{
    /// <summary>
    /// Explicit values 1 to 4; 0 has no member, so a default value matches none.
    /// </summary>
    public enum EnumSituacaoUc
    {

        [Descricao("Suspenso")]
        Suspenso = 1,
        [Descricao("Desligado a pedido")]
        DesligadoAPedido = 2,
        [Descricao("Suprimido")]
        Suprimido = 3,
        [Descricao("Ligado")]
        Ligado = 4
    }
}
