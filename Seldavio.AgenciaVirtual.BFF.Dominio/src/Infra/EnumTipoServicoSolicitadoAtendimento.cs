/*
 * Same five codes and labels as EnumProcedenteAtendimento: C cancelled, D not analysed, N
 * improcedente, S procedente, X not applicable. Values from either class compare equal as strings.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public class EnumTipoServicoSolicitadoAtendimento : IEnumeradores
    {
        [Descricao("Cancelado")]
        public const string Cancelado = "C";

        [Descricao("Não analisado")]
        public const string NaoAnalisado = "D";

        [Descricao("Improcedente")]
        public const string Improcedente = "N";

        [Descricao("Procedente")]
        public const string Procedente = "S";

        [Descricao("Não se aplica")]
        public const string NaoSeAplica = "X";
    }
}
