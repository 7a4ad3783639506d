/*
 * Maps DesligamentoTecnico to S and FaltaDePagamento to N. MotivoDesligamento validates against
 * these letters and branches on them in Suspenso.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.MotivoDesligamento
{
    public class EnumDesligamentoTecnico : IEnumeradores
    {
        [Descricao("Desligamento técnico")] public const string DesligamentoTecnico = "S";
        [Descricao("Falta de pagamento")] public const string FaltaDePagamento = "N";
    }
}
