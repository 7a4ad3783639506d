/*
 * Pairs CodigoClasse with Nome, the same data as Classe under different names.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetClasseDTO
    {
        public int CodigoClasse { get; set; }

        public string Nome { get; set; }
    }
}
