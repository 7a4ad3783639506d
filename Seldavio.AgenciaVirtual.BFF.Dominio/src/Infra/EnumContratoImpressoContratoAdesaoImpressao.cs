/*
 * String codes for a contract's print state, each with a Descricao label. Impresso is S and
 * Pendente is N, the same letters EnumSimNaoString uses for Sim and Não.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public class EnumContratoImpressoContratoAdesaoImpressao : IEnumeradores
    {
        [Descricao("Impresso")]
        public const string Impresso = "S";

        [Descricao("Pendente")]
        public const string Pendente = "N";

        [Descricao("Cancelado")]
        public const string Cancelado = "C";

        [Descricao("Inexistente")]
        public const string Inexistente = "I";
    }
}
