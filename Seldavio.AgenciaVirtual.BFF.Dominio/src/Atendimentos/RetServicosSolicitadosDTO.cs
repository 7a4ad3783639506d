/*
 * List of RetServicosDTO rows plus two integer counts, Total and Pendentes.
 */
using System.Collections.Generic;


namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetServicosSolicitadosDTO
    {
        public List<RetServicosDTO> ListaRetServicosDto { get; set; }

        public int Total { get; set; }
        public int Pendentes { get; set; }
    }
}
