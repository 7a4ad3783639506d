/*
 * Maps Programado to S and Definitivo to N. The DesligamentoProgramado setter of
 * MotivoDesligamento accepts only these letters.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.MotivoDesligamento
{
    public class EnumDesligamentoProgramado : IEnumeradores
    {
        [Descricao("Programado")] public const string Programado = "S";
        [Descricao("Definitivo")] public const string Definitivo = "N";
    }
}
