/*
 * Request body carrying just the CodigoConvenio of the convenio to cancel.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CancelarConvenioDTO
    {
        public int CodigoConvenio { get; set; }
    }
}
