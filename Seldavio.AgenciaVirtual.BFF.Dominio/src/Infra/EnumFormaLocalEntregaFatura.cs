/*
 * Invoice delivery codes; Local combinado uses V, so a code is not always the first letter of its
 * label.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public class EnumFormaLocalEntregaFatura : IEnumeradores
    {
        [Descricao("Pelo correio")]
        public const string PeloCorreio = "C";

        [Descricao("Pela empresa")]
        public const string PelaEmpresa = "E";

        [Descricao("Local combinado")]
        public const string LocalCombinado = "V";
    }
}
