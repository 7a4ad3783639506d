/*
 * Three small classes that each carry one integer: DiasVenc holds an Id, while RetDiasVencDTO and
 * CarregarInformacoesDiasVenc hold a DiaVencimento. None has logic.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class DiasVenc
    {
        public int Id { get; set; }
    }
    public class RetDiasVencDTO
    {
        public int DiaVencimento { get; set; }
    }
    public class CarregarInformacoesDiasVenc
    {
        public int DiaVencimento { get; set; }
    }
}
