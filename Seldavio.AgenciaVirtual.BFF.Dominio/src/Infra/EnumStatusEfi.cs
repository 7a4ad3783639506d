/*
 * Codes for an item's exchange with EFI: N not sent, E sent, R returned, and X for an EFI invoice
 * that was reversed. Each code is a single letter with a Descricao label.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public class EnumStatusEfi : IEnumeradores
    {
        [Descricao("Enviada para EFI")]
        public const string EnviadaParaEfi = "E";

        [Descricao("Não enviada EFI")]
        public const string NaoEnviadaEfi = "N";

        [Descricao("Retornado do EFI")]
        public const string RetornadoDoEfi = "R";

        [Descricao("Fatura do EFI estornada")]
        public const string FaturaDoEfiEstornada = "X";
    }
}
