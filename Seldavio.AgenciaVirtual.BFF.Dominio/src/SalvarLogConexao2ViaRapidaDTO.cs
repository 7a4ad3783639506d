/*
 * Carries only a long CodigoUc, with no other fields.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class SalvarLogConexao2ViaRapidaDTO
    {
        public long CodigoUc { get; set; }
    }
}
