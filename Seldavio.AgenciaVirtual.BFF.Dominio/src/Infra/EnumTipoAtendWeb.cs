/*
 * Web attendance type codes, stored as numeric strings with Descricao labels. The numbers skip
 * values such as 1, 6, 7, 9, 10, 12, 19, 22 and 29, so a constant's position in the class says
 * nothing about its value. Because they are strings, ordinal sorting puts 11 before 2 and 20
 * before 3, and numeric comparison needs an explicit parse. Codes 2 and 20 are distinct, so
 * matching on a prefix would confuse them.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public class EnumTipoAtendWeb : IEnumeradores
    {
        /// <summary>
        /// The lowest code declared is 2; no constant uses 0 or 1.
        /// </summary>
        [Descricao("Alteração dia vencimento")]
        public const string AlteracaoDiaVencimento = "2";

        [Descricao("Alteração classe")]
        public const string AlteracaoClasse = "3";

        [Descricao("Alteração endereço de entrega")]
        public const string AlteracaoEnderecoDeEntrega = "4";

        [Descricao("Alteração de email")]
        public const string AlteracaoDeEmail = "5";

        [Descricao("Informação de auto-leitura")]
        public const string InformacaoDeAutoLeitura = "8";

        [Descricao("Servicos")]
        public const string Servicos = "11";

        [Descricao("Desligamento")]
        public const string Desligamento = "13";

        [Descricao("Danos elétricos")]
        public const string DanosEletricos = "14";

        [Descricao("Reclamações")]
        public const string Reclamacoes = "15";

        [Descricao("Sugestões")]
        public const string Sugestoes = "16";

        [Descricao("Elogios")]
        public const string Elogios = "17";

        [Descricao("Dúvidas")]
        public const string Duvidas = "18";

        [Descricao("Atualização de telefone")]
        public const string AtualizacaoDeTelefone = "20";

        [Descricao("Envio de faturas por e-mail")]
        public const string EnvioDeFaturasPorEmail = "21";

        [Descricao("Solicitação de fornecimento")]
        public const string SolicitacaoDeFornecimento = "23";

        [Descricao("Denúncia de irregularidade")]
        public const string DenunciaDeIrregularidade = "24";

        [Descricao("Impressão 2ª via de fatura")]
        public const string Impressao2ViaDeFatura = "25";

        [Descricao("Declaração de quitação de débitos")]
        public const string DeclaracaoDeQuitacaoDeDebitos = "26";

        [Descricao("Impressão contrato Aneel")]
        public const string ImpressaoContratoAneel = "27";

        [Descricao("Tarifas / Fatura / Faturamento / Cobrança")]
        public const string TarifasFaturaFaturamentoCobranca = "28";

        [Descricao("Troca de titularidade")]
        public const string TrocaTitularidade = "30";
    }
}
