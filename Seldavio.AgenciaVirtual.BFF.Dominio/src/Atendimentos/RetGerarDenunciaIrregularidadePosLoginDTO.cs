/*
 * Carries only the attendance code, which reads 0 when unset.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetGerarDenunciaIrregularidadePosLoginDTO
    {

        public int CodigoAtendimento { get; set; }
    }
}
