/*
 * Livre is 0, as in EnumCreditoGeracaoMicroGer; Leitura and Faturamento follow as 1 and 2.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumFormaCreditoMicrogeracao
    {
        [Descricao("Livre")]
        Livre = 0,

        [Descricao("Leitura")]
        Leitura = 1,

        [Descricao("Faturamento")]
        Faturamento = 2
    }
}
