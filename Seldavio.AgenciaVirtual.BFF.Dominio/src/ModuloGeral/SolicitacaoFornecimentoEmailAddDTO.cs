/*
 * Wraps one extra e-mail address for a supply request's list.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class SolicitacaoFornecimentoEmailAddDTO
    {
        public string Email { get; set; }
    }
}
