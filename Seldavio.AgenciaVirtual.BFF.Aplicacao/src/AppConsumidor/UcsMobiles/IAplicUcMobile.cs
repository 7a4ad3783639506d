/*
 * Contract for mobile unit calls: a dashboard lookup by long unit code, and phone-change,
 * e-mail-change and e-mail-send calls that each return their own Ret DTO. Its two save calls
 * report their outcome as a bool.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.UcsMobiles
{
    public interface IAplicUcMobile
    {
        DashBoardUcLogadaMobileDTO RecuperarDashBoardUcLogada(long codigoUc);
        RetTrocarFoneDTO TrocarTelefoneMobile(TrocarFoneDTO dto);
        RetTrocarEmailDTO TrocarEmailMobile(TrocarEmailDTO dto);
        RetEnvioEmailDTO EnviarEmailMobile(EnvioEmailDTO dto);
        bool SalvarAutoLeituraMobile(SalvarAutoLeituraMobileDTO dto);
        bool SalvarIluminacaoPublicaMobile(SalvarIluminacaoPublicaMobile dto);
    }
}
