/*
 * Contract-printing request keyed only by the UC code.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class ImpressaoContratoAneelDTO
    {
        public long CodigoUc { get; set; }
    }
}
