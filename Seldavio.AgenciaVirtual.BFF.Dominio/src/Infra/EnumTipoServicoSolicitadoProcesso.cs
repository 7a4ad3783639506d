/*
 * Process state codes as digit strings, from 1 for Em Aberto to 9 for Finalizado, with 4 for
 * Cancelado. No constants are declared for 5, 7 or 8.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public class EnumTipoServicoSolicitadoProcesso : IEnumeradores
    {
        [Descricao("Em Aberto")]
        public const string EmAberto = "1";

        [Descricao("Projeto")]
        public const string Projeto = "2";

        [Descricao("Aprovado")]
        public const string Aprovado = "3";

        [Descricao("Cancelado")]
        public const string Cancelado = "4";

        [Descricao("Andamento")]
        public const string Andamento = "6";

        [Descricao("Finalizado")]
        public const string Finalizado = "9";
    }
}
