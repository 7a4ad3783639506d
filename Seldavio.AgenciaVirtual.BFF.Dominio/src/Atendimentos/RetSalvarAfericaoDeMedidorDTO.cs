/*
 * Code of the request created for the meter check.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetSalvarAfericaoDeMedidorDTO
    {
        public int CodigoAtendimento { get; set; }
    }
}
