/*
 * Two enums with explicit int values. Each EnumOrigemProcesso member carries a Descricao attribute
 * from Seldavio.NetCore.Infra.Base with a Portuguese text. Its members run from 1 to 11 with no
 * zero member, so default(EnumOrigemProcesso) matches no named value.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.E2.Com.Aplicacao
{
    public enum EnumOrigemProcesso
    {
        [Descricao("Memória de massa - Coletor Alta tensão")]
        MemoriaDeMassaColetorAltaTensao = 1,

        [Descricao("Resultado solicitação memória de massa")]
        ResultadoSolicitacaoMemoriaDeMassa = 2,

        [Descricao("Documentos alteração de carga")]
        DocumentosAlteracaoCarga = 3,

        [Descricao("Solicitação de baixa renda")]
        SolicitacaoBaixaRenda = 4,

        [Descricao("Analise projeto elétrico")]
        AnalisePrEletrico = 5,

        [Descricao("Solicitação de fornecimento")]
        SolicitacaoDeFornecimento = 6,

        [Descricao("Atualização de benefício")]
        AtualizacaoDeBeneficio = 7,

        [Descricao("Foto associado")]
        FotoAssociado = 8,

        [Descricao("PIX")]
        Pix = 9,

        [Descricao("Atendimento Agência G2")]
        AtendimentoAgenciaG2 = 10,

        [Descricao("Ressarcimentos")]
        DocumentosRessarcimento = 11
    }

    /// <summary>
    /// Separates a single String variable from a Lista variable; it also starts at 1, so 0 is not a
    /// valid named value.
    /// </summary>
    public enum EnumTipoVariavelTemplateDto
    {
        String = 1,
        Lista = 2
    }
}
