/*
 * Lists web service-request statuses, each with a Descricao label. No member is 0, so an
 * uninitialized field holds an unnamed value. Codes between the multiples of five, such as 2 or 7,
 * are also unnamed.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    /// <summary>
    /// Status codes are spaced by 5 (1, 5, 10, ... 65); keep stored values as they are.
    /// </summary>
    public enum EnumStatusAtendWeb
    {
        [Descricao("Solicitado")]
        Solicitado = 1,

        [Descricao("Em análise")]
        EmAnalise = 5,

        [Descricao("Aprovado")]
        Aprovado = 10,

        [Descricao("Reprovado")]
        Reprovado = 15,

        [Descricao("Cancelado")]
        Cancelado = 20,

        [Descricao("Incluso")]
        Incluso = 25,

        [Descricao("Pendente")]
        Pendente = 30,

        [Descricao("Aberto")]
        Aberto = 35,

        [Descricao("Solicitação pendente")]
        SolicitacaoPendente = 40,

        [Descricao("Em desenvolvimento")]
        Desenvolvimento = 45,

        [Descricao("Salvo")]
        Salvo = 50,

        [Descricao("Inclusão BFF")]
        InclusaoBff = 55,

        [Descricao("Encaminhado")]
        Encaminhado = 60,

        /// <summary>
        /// Concluido, at 65, is the highest code. A new status that keeps the spacing would take
        /// 70.
        /// </summary>
        [Descricao("Concluído")]
        Concluido = 65
    }
}
