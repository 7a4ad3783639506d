/*
 * Two one-letter string codes, L and C, each tagged with a Descricao label. The stored value is
 * the letter, not the label.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class EnumTipoFormaUcLivre : IEnumeradores
    {
        [Descricao("Livre")]
        public const string Livre = "L";
        [Descricao("Concessionária/Permissionária")]
        public const string ConcessionariaPermissionaria = "C";
    }
}
