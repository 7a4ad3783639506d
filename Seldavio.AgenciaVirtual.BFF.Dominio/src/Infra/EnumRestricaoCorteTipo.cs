using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    /// <summary>
    /// Only two states; a restriction is either inserted or removed.
    /// </summary>
    public class EnumRestricaoCorteTipo : IEnumeradores
    {
        [Descricao("Inserido")]
        public const string Inserido = "I";

        [Descricao("Retirado")]
        public const string Retirado = "R";
    }
}
