/*
 * Optional consumer code alongside the full Consumidor entity for a UC attendance.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class UcAtendimento
    {
        public int? CodigoConsumidor { get; set; }
        public Consumidor Consumidor { get; set; }
    }
}
