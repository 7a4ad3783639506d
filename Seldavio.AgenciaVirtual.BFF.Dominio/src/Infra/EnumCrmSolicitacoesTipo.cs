/*
 * Lists CRM request types as fixed integer codes, each labeled with a Portuguese Descricao text.
 * Codes 12 to 29 belong to no member, so casting one of them gives an unnamed value rather than an
 * error.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    /// <summary>
    /// Values are fixed codes in gapped ranges (10-11, 30-39). Never renumber them, because they
    /// select services by type.
    /// </summary>
    public enum EnumCrmSolicitacoesTipo
    {
        [Descricao("Aferição do medidor")]
        AfericaoDoMedidor = 10,

        [Descricao("Falta de energia")]
        FaltaDeEnergia = 11,

        [Descricao("Reparo na iluminação pública")]
        ReparoNaIluminacaoPublica = 30,

        [Descricao("Pedidos de remoção/Relocação de Poste")]
        PedidosDeRemocaoRelocacaoDePoste = 31,

        /// <summary>
        /// Outros is 32, in the middle of the 30s block rather than at its end. Codes 33 to 39 come
        /// after it, so any new type placed in 30 to 39 would collide with an existing one.
        /// </summary>
        [Descricao("Outros")]
        Outros = 32,

        [Descricao("Copia da gravação telefônica")]
        PedidoDeCopiaGravacaoTelefonica = 33,

        [Descricao("Atualização cadastral")]
        AtualizacaoCadastral = 34,

        [Descricao("Atualização cadastral - falta documentação")]
        AtualizacaoCadastralFaltaDocum = 35,

        [Descricao("Segunda via de fatura")]
        SegundaViaFatura = 36,

        [Descricao("Necessita ajuste")]
        NecessitaAjuste = 37,

        [Descricao("Solicitação sem contestação")]
        SolicitacaoSemContestacao = 38,

        [Descricao("Web ChatBot")]
        WebChatBot = 39
    }
}
