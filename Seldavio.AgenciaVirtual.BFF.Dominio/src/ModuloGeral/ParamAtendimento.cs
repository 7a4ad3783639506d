/*
 * Holds five nullable service codes, one per named category; null means no code for that category.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class ParamAtendimento
    {
        public int? CodigoServicoCcVerifLeitMed { get; set; }
        public int? CodigoServicoCcFaltaEnergia { get; set; }
        public int? CodigoServicoCcIluminacaoPub { get; set; }
        public int? CodigoServicoCcPostes { get; set; }
        public int? CodigoServicoCcOutros { get; set; }
    }
}
