/*
 * Wraps one CodigoClasse, the class key that RetSubClasseDTO results also carry.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class CarregarInformacoesSubClasse
    {
        public int CodigoClasse { get; set; }
    }
}
