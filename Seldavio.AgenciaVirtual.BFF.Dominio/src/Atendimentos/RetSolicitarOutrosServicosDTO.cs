/*
 * Result of requesting other services, holding only an attendance code.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetSolicitarOutrosServicosDTO
    {
        public int CodigoAtendimento { get; set; }
    }
}
