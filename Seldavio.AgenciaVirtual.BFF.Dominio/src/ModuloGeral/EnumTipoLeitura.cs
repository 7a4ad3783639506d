/*
 * Two one-letter string codes, L and Q, each tagged with a Descricao label for display.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class EnumTipoLeitura : IEnumeradores
    {
        [Descricao("Leitura")] public const string Leitura = "L";
        [Descricao("Quantidade")] public const string Quantidade = "Q";
    }
}
