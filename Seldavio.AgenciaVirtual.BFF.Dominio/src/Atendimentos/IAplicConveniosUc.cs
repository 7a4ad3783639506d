/*
 * Lists the ConvenioDTO entries for one long codigoUc, and cancels or reactivates one through its
 * own request DTO.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicConveniosUc
    {
        List<ConvenioDTO> RecuperarConvenios(long codigoUc);
        void CancelarConvenio(CancelarConvenioDTO dto);
        void ReativarConvenio(ReativarConvenioDTO dto);
    }
}
