/*
 * Two single-letter group codes, A for Alta and B for Baixa, each with a Descricao label.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public class EnumGrupo : IEnumeradores
    {
        [Descricao("Alta")]
        public const string Alta = "A";

        [Descricao("Baixa")]
        public const string Baixa = "B";
    }
}
