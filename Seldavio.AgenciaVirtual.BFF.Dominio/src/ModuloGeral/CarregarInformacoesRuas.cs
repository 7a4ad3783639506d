/*
 * Carries a CodigoRegiao and CodigoBairro pair as a single parameter object.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class CarregarInformacoesRuas
    {
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; } 
    }
}
