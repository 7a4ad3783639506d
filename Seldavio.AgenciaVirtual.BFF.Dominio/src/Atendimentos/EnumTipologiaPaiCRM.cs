/*
 * Parent tipology codes, used as the type of TipoAtendimento.CodigoTipologiaPai. The seventeen
 * members run consecutively from 10201 to 10217. Each Descricao repeats the numeric value before
 * its label, so the stored code and the displayed text stay matched, and changing a value means
 * changing its description too.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public enum EnumTipologiaPaiCRM
    {
        [Descricao("10201 - Conexão")]
        Conexao = 10201,
        [Descricao("10202 - Cadastro / Contratos")]
        CadastroContratos = 10202,
        [Descricao("10203 - Medição")]
        Medicao = 10203,
        [Descricao("10204 - Leitura / Faturamento / Fatura")]
        LeituraFaturamentoFatura = 10204,
        [Descricao("10205 - Cobranças")]
        Cobrancas = 10205,
        [Descricao("10206 - Pagamento / Inadimplência / Suspensão")]
        PagamentoInadumplenciaSuspensao = 10206,
        [Descricao("10207 - Procedimento Irregular")]
        ProcedimentoIrregular = 10207,
        [Descricao("10208 - Atendimento / Estrutura de Atendimento")]
        AtendumentoEstruturaDeAtendimento = 10208,
        [Descricao("10209 - Qualidade")]
        Qualidade = 10209,
        [Descricao("10210 - Ressarcimento de Danos Elétricos")]
        RessarcimentoDanosEletricos = 10210,
        [Descricao("10211 - Outros Danos (não elétricos) ")]
        OutrosDanosNaoEletricos = 10211,
        [Descricao("10212 - Rede / Manutenção")]
        RedeManutencao = 10212,
        [Descricao("10213 - Geração Distribuída")]
        GeracaoDistribuida = 10213,
        [Descricao("10214 - Prazos (não previstos nas tipologias anteriores)")]
        PrazosNaoPrevistosNasTipologiasAnteriores = 10214,
        [Descricao("10215 - Instalações internas")]
        InstalacoesInternas = 10215,
        /// <summary>
        /// Shares its name, but not its value, with EnumClassificacaoCRMCom.IluminacaoPublica (40),
        /// and the same holds for Outros (10217 here against 70 there). Converting between the two
        /// enums by value would therefore pick the wrong member.
        /// </summary>
        [Descricao("10216 - Iluminação Pública")]
        IluminacaoPublica = 10216,
        [Descricao("10217 - Outros")]
        Outros = 10217
    }
}
