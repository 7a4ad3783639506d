/*
 * Reasons for a suspension, each with its display label.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.MotivoDesligamento
{
    /// <summary>
    /// The values are 1 to 3, and no member uses 0, so a default value matches none of the reasons.
    /// </summary>
    public enum EnumSuspenso
    { 
        [Descricao("Falta de pagamento")]
        FaltaDePagamento = 1,

        [Descricao("Desligamento técnico")]
        DesligamentoTecnico = 2,

        [Descricao("Impedimento de acesso")]
        ImpedimentoDeAcesso = 3,
    }
}
