/*
 * Linked-unit record shaped like UcMicrogeracaoVinc but with an int? CodigoUcVinc and extra
 * Modalidade and Grupo; DadosSaldoGdVinculada is null until assigned.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class UcMicroVinc
    {
        public int? CodigoUcVinc { get; set; }
        public EnumModalidadeMicroGeracao Modalidade { get; set; }
        public string CodigoUcExterna { get; set; }

        public decimal PercentualFatMicroger { get; set; }

        public RetornoDadosSaldoGd DadosSaldoGdVinculada { get; set; }

        public string NomeConsumidor { get; set; }

        public string Grupo { get; set; }
        
    }
}
