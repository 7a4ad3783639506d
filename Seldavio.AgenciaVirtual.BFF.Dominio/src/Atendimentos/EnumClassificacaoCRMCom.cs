/*
 * CRM classification codes. Each member's value matches the number that starts its Descricao text,
 * and the values leave gaps, so stored values must not be renumbered.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public enum EnumClassificacaoCRMCom
    {
        [Descricao("00 - Todos")]
        Todos = 0,

        [Descricao("01 - Serviços sem UC")]
        ServicosSemUc = 1,

        [Descricao("10 - Informação")]
        Informacao = 10,

        [Descricao("20 - Reclamação")]
        Reclamacao = 20,

        [Descricao("30 - Solicitação de Serviços")]
        SolicitacaoDeServicos = 30,

        [Descricao("40 - Iluminação Pública")]
        IluminacaoPublica = 40,

        [Descricao("42 - Denúncia de irregularidade")]
        DenunciaIrregularidade = 42,

        [Descricao("50 - Elogios")]
        Elogios = 50,

        [Descricao("60 - Improcedente")]
        Improcedente = 60,

        [Descricao("70 - Outros")]
        Outros = 70,

        [Descricao("200 - Emergencial")]
        Emergencial = 200,

        /// <summary>
        /// Declared last but valued 99, which places it between Outros (70) and Emergencial (200).
        /// Its description carries no numeric prefix.
        /// </summary>
        [Descricao("Sem definição")]
        SemDefinicao = 99
    }
}
