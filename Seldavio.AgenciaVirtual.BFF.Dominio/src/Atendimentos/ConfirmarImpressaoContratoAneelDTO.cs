/*
 * Confirmation request for contract printing, identified only by an integer Id.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class ConfirmarImpressaoContratoAneelDTO
    {
        public int Id { get; set; }
    }
}
