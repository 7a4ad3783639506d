/*
 * Yes/no as the strings S and N; CrmDesligamento validates DesligamentoProgramado against this
 * class.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public class EnumSimNaoString : IEnumeradores
    {
        [Descricao("Sim")]
        public const string Sim = "S";

        [Descricao("Não")]
        public const string Nao = "N";
    }
}
