/*
 * Paged filter for requested services: optional UC, status text, page number and page size.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RecuperarServicosSolicitadosDTO
    {
        public long? CodigoUc { get; set; }
        public string Status { get; set; }
        public int Pagina { get; set; }
        public int LimitePagina { get; set; }
    }
}
