/*
 * Data to prefill a self reading form: tariff and phase as text, plus modality and irrigation
 * details.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetDadosSalvarAutoLeituraDTO
    {
        public string Tarifa { get; set; }
        public string Fase { get; set; }
        public EnumModalidadeTarifa Modalidade { get; set; }
        public EnumEnergiaIrrigacao EnergiaIrrigacao { get; set; }
        /// <summary>
        /// Microgeneration comes as a string, not a bool.
        /// </summary>
        public string MicroGeracao { get; set; }
    }
}
