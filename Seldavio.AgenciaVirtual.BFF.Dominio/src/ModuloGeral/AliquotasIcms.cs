/*
 * Holds ICMS data for one class: two decimal rates, the Faixa1IcmsKwh and NumFaixas integers, and
 * the related Classe object.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class AliquotasIcms
    {
        public int CodigoClasse { get; set; }

        public decimal AliquotaF1 { get; set; }

        public decimal AliquotaF2 { get; set; }

        public int Faixa1IcmsKwh { get; set; }

        public int NumFaixas { get; set; }

        public Classe Classe { get; set; }
    }
}
