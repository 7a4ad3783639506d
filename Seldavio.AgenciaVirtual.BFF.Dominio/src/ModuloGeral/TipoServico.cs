/*
 * Id and Nome pair, the same shape as RetTipoServicoDTO's fields.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class TipoServico
    {
        public int Id { get; set; }
        public string Nome { get; set; }
    }
}
