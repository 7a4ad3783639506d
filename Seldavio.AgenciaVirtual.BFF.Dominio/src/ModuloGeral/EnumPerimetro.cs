/*
 * Declares two string constants, "R" and "U", each tagged with a Descricao attribute reading Rural
 * or Urbano.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class EnumPerimetro : IEnumeradores
    {
        [Descricao("Rural")]
        public const string Rural = "R";

        [Descricao("Urbano")]
        public const string Urbano = "U";
    }
}
