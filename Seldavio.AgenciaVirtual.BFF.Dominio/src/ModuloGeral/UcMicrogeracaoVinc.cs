/*
 * Element of DadosUcMicrogeracaoDTO.UcMicrogeracaoVinc; CodigoUcVinc may be null, and
 * DadosSaldoGdVinculada is null until assigned.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class UcMicrogeracaoVinc
    {
        public long? CodigoUcVinc { get; set; }

        public string CodigoUcExterna { get; set; }

        public decimal PercentualFatMicroger { get; set; }

        public RetornoDadosSaldoGd DadosSaldoGdVinculada { get; set; }

        public string NomeConsumidor { get; set; }
    }
}
