/*
 * Contract for two requests on an account, a disconnection and a contract closure, each taking its
 * own input and returning an Atendimento.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.Desligamentos
{
    public interface IAplicDesligamentos
    {
        Atendimento Desligar(InserirDesligamentoDTO dto);
        Atendimento EncerramentoDeContrato(InserirEncerramentoDeContratoDTO dto);
    }
}
