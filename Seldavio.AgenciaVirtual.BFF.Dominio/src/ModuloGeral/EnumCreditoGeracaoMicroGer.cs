/*
 * Livre is 0 and therefore the default; PercentualDefinidoPorUC is 1.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumCreditoGeracaoMicroGer
    {
        [Descricao("Livre")]
        Livre = 0,

        [Descricao("Percentual definido por UC")]
        PercentualDefinidoPorUC = 1
    }
}
