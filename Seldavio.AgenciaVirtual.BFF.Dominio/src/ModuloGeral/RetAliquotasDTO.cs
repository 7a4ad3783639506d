/*
 * A flattened ICMS result: NomeClasse replaces the Classe object, and the band count, first band
 * and two rates get new names.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetAliquotasDTO
    {
        public string NomeClasse { get; set; }

        public int NumeroFaixas { get; set; }

        public int FaixaKwh1 { get; set; }

        public decimal AliquotaFaixa1 { get; set; }

        public decimal AliquotaFaixa2 { get; set; }
    }
}
