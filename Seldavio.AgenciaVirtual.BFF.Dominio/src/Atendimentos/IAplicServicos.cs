/*
 * Most members pair a Dados… lookup keyed by a long codigoUc with a Salvar… or Solicitar… call on
 * the same subject. That call takes a request DTO and returns a Ret…DTO. Three query methods
 * return RetServicosSolicitadosDTO.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicServicos
    {
        /// <summary>
        /// Takes no parameters and returns a list of RetServicosDTO, not the
        /// RetServicosSolicitadosDTO used by the other queries.
        /// </summary>
        List<RetServicosDTO> RecuperarServicosSolicitadosHome();
        RetServicosSolicitadosDTO RecuperarServicosSolicitados(RecuperarServicosSolicitadosDTO dto);
        /// <summary>
        /// Has the same parameter and return types as RecuperarServicosSolicitados, so the two
        /// differ only by name.
        /// </summary>
        RetServicosSolicitadosDTO RecuperarServicosSolicitadosApp(RecuperarServicosSolicitadosDTO dto);
        RetDadosSolicitarOutrosServicosDTO DadosSolicitarOutrosServicos(long codigoUc);
        RetSolicitarOutrosServicosDTO SolicitarOutrosServicos(SolicitarOutrosServicosDTO dto);
        RetDadosSalvarDanosEletricosDTO DadosSalvarDanosEletricos(long codigoUc);
        RetSalvarDanosEletricosDTO SalvarDanosEletricos(SalvarDanosEletricosDTO dto);
        RetDadosSalvarAfericaoDeMedidorDTO DadosSalvarAfericaoDeMedidor(long codigoUc);
        RetSalvarAfericaoDeMedidorDTO SalvarAfericaoDeMedidor(SalvarAfericaoDeMedidorDTO dto);
        RetDadosSalvarAutoLeituraDTO DadosSalvarAutoLeitura(long codigoUc);
        RetSalvarAutoLeituraDTO SalvarAutoLeitura(SalvarAutoLeituraDTO dto);
        RetDadosSalvarIluminacaoPublicaDTO DadosSalvarIluminacaoPublica(long codigoUc);
        RetSalvarIluminacaoPublicaDTO SalvarIluminacaoPublica(SalvarIluminacaoPublicaDTO dto);
        RetSolicitarCopiaGravacaoTelefonica SolicitarCopiaGravacaoTelefonica(SolicitarCopiaGravacaoTelefonicaDTO dto);
        RetServicosSolicitadosDTO RecuperarAtendimentosFilho(int atendimentoPai);
    }
}
