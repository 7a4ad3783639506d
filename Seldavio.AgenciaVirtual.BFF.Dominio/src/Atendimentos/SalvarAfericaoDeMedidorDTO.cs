/*
 * Meter-check request for a UC under a parent attendance. It holds requester contacts and a
 * description. It also holds a plain and an injected reading for the total and each of the
 * NaPonta, Intermediario, ForaPonta and Reservado slots, the same reading set
 * MontaDescricaoLeituraDTO takes.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class SalvarAfericaoDeMedidorDTO
    {
        public int CodigoAtendimentoPai { get; set; }

        public long CodigoUc { get; set; }

        public string Email { get; set; }

        public string Descricao { get; set; }

        public string FoneCelular { get; set; }

        public string Fone { get; set; }

        public string Requerente { get; set; }

        /// <summary>
        /// Every reading is a non-nullable decimal, so an omitted slot arrives as 0 rather than
        /// null.
        /// </summary>
        public decimal Leitura { get; set; }

        public decimal LeituraNaPonta { get; set; }

        public decimal LeituraIntermediario { get; set; }

        public decimal LeituraForaPonta { get; set; }

        public decimal LeituraReservado { get; set; }

        public decimal LeituraInjetada { get; set; }

        public decimal LeituraInjetadaNaPonta { get; set; }

        public decimal LeituraInjetadaIntermediario { get; set; }

        public decimal LeituraInjetadaForaPonta { get; set; }

        public decimal LeituraInjetadaReservado { get; set; }
    }
}
