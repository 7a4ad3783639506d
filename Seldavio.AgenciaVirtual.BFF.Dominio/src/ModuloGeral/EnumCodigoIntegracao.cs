/*
 * Members carry codes in the 600s plus 999 rather than a running sequence, so casting a member to
 * int yields these codes. Within the 601–611 block, 603, 606 and 608 are skipped, and 0 names no
 * member.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumCodigoIntegracao
    {
        [Descricao("Documento de desvio de energia")]
        DocDesvioEnergia = 601,

        [Descricao("Documento do ressarcimento")]
        DocRessarc = 602,

        [Descricao("Documento do consumidor")]
        DocConsumidor = 604,

        [Descricao("Documento de boletim cadastro")]
        DocBoletimCadastro = 605,

        [Descricao("Documento de baixa renda")]
        DocBaixaRenda = 607,

        [Descricao("Documento de analise de projeto")]
        DocAnaliseProjeto = 609,

        [Descricao("Documento de alteração de carga")]
        DocAlteracaoCarga = 610,

        [Descricao("Documento de atualização de benefício")]
        DocAtualizacaoBeneficio = 611,

        /// <summary>
        /// Set apart at 999, outside the 601–611 range used by the other members.
        /// </summary>
        [Descricao("Documento de processos")]
        DocProcessos = 999
    }
}
