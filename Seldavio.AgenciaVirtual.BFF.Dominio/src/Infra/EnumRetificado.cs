/*
 * Rectification codes. Here S means Cancelada, not yes, so what a letter means depends on the
 * class it comes from.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public class EnumRetificado : IEnumeradores
    {
        [Descricao("Normal")]
        public const string Normal = "N";

        [Descricao("Cancelada")]
        public const string Cancelada = "S";

        [Descricao("De cancelamento")]
        public const string DeCancelamento = "X";
    }
}
