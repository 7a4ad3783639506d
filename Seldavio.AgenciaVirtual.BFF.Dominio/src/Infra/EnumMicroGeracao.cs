/*
 * Microgeneration codes: the S and N of a yes/no answer, plus X for a unit linked to GD.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public class EnumMicroGeracao : IEnumeradores
    {
        [Descricao("Não")]
        public const string Nao = "N";

        [Descricao("Sim")]
        public const string Sim = "S";

        [Descricao("Vinculado GD")]
        public const string VinculadoGD = "X";
    }
}
