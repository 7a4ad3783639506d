/*
 * Holds the same Icone and Apelido pair as AvUcDTO, without the CodigoUc.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetAvUcDTO
    {
        public int Icone { get; set; }
        public string Apelido { get; set; }
    }
}
