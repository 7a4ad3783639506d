/*
 * Data returned for the meter-check request: requester contacts and address as text, plus the
 * tariff modality, EnergiaIrrigacao and MicroGeracao settings that MontaDescricaoLeituraDTO also
 * carries.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetDadosSalvarAfericaoDeMedidorDTO
    {
        public string Requerente { get; set; }
        public string Email { get; set; }
        public string FoneCelular { get; set; }
        public string Fone { get; set; }
        public string Municipio { get; set; }
        public string Cep { get; set; }
        public string Bairro { get; set; }
        public string Endereco { get; set; }
        public string Complemento { get; set; }
        public EnumModalidadeTarifa Modalidade { get; set; }
        public EnumEnergiaIrrigacao EnergiaIrrigacao { get; set; }
        public string MicroGeracao { get; set; }
    }
}
