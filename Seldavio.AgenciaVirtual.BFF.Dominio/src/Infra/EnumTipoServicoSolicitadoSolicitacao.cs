/*
 * Request state codes as the contiguous digit strings 0 to 5, from Aberto through Concluída por
 * vinculação. The same digit can mean something else in EnumTipoServicoSolicitadoProcesso: 4 is a
 * cancellation in both classes, but 2 is Andamento here and Projeto there.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public class EnumTipoServicoSolicitadoSolicitacao : IEnumeradores
    {
        [Descricao("Aberto")]
        public const string Aberto = "0";

        [Descricao("Encaminhado")]
        public const string Encaminhado = "1";

        [Descricao("Andamento")]
        public const string Andamento = "2";

        [Descricao("Concluída")]
        public const string Concluida = "3";

        [Descricao("Cancelada")]
        public const string Cancelada = "4";

        [Descricao("Concluída por vinculação")]
        public const string ConcluidaVinculada = "5";
    }
}
