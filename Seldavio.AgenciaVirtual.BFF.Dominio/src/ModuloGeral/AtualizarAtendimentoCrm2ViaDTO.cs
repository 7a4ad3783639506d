/*
 * Carries the fields used to update a service record as plain settable properties, with no
 * validation and no defaults beyond the language's own.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class AtualizarAtendimentoCrm2ViaDTO
    {
        public int CodigoAtendimento { get; set; }

        public int CodigoAtendimentoPai { get; set; }

        /// <summary>
        /// The unit code is a long, unlike the int codes around it, so it can hold values beyond
        /// the int range.
        /// </summary>
        public long CodigoUc { get; set; }

        public string Descricao { get; set; }

        public string Procedente { get; set; }

        public int Classificacao { get; set; }

        public int SubClassificacao { get; set; }

        public int CodigoConsumidor { get; set; }

        public string Requerente { get; set; }

        public string InscricaoRequerente { get; set; }

        public string ServicoSemUc { get; set; }

        public int Origem { get; set; }
    }
}
