/*
 * Request body carrying only the CodigoConvenio of the convenio to reactivate.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class ReativarConvenioDTO
    {
        public int CodigoConvenio { get; set; }
    }
}
