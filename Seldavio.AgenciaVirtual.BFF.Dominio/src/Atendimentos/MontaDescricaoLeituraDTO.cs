/*
 * Input for building a reading description. It holds the tariff modality and the EnergiaIrrigacao
 * and MicroGeracao settings. It also holds a plain and an injected reading for the total and for
 * each of the NaPonta, Intermediario, ForaPonta and Reservado slots, with the same names as the
 * readings in SalvarAfericaoDeMedidorDTO.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class MontaDescricaoLeituraDTO
    {
        public EnumModalidadeTarifa Modalidade { get; set; }
        public EnumEnergiaIrrigacao EnergiaIrrigacao { get; set; }
        public string MicroGeracao { get; set; }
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
