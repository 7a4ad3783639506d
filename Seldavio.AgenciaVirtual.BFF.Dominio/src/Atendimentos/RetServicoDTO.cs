/*
 * Name and code of a service, as built by ServCrmSolicitacoes.TrazServicoPorTipo.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetServicoDTO
    {
        public string NomeServico { get; set; }
        public int CodigoServico { get; set; }
    }
}
