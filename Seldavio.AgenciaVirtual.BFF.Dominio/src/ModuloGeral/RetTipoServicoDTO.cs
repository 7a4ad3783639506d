/*
 * Pairs an int CodigoServico with a string Nome, both unvalidated.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetTipoServicoDTO
    {
        public int CodigoServico { get; set; }
        public string Nome { get; set; }
    }
}
