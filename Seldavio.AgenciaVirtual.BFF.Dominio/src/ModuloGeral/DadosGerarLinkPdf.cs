/*
 * Groups a type number, a long unit code and an int invoice code, with no validation.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class DadosGerarLinkPdf
    {
        public int Tipo { get; set; }
        public long CodigoUc { get; set; }
        public int CodigoFat { get; set; }

    }
}
