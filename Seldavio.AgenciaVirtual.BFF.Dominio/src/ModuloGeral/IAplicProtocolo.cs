/*
 * Contract for creating and removing Atendimento protocols, including parent protocols opened at
 * login or before login, and for reading an attendance classification.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.NetCore.Infra.Base;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.Desligamentos;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.MotivoDesligamento;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicProtocolo
    {
        Atendimento IniciaProtocoloPaiLogin(int origem);
        Atendimento IniciaProtocoloPaiAntesLogin(string tipoAtendWeb);

        /// <summary>
        /// IniciaProtocolo has two overloads: one takes a DTO, and the other takes a web attendance
        /// type plus an optional parent attendance code.
        /// </summary>
        Atendimento IniciaProtocolo(IniciaProtocoloDTO dto);

        Atendimento IniciaProtocolo(string tipoAtendWeb, int? codigoAtendimentoPai);
        void RemoverProtocolo(Atendimento atendimento);
        ClassificacaoAtendimentoDTO TrazClassificacaoAtendimentoPorTipo(EnumCrmSolicitacoesTipo tipo);


        /// <summary>
        /// The chatbot variant takes a UC code and returns a long instead of an Atendimento.
        /// </summary>
        long GerarProtocoloChatBot(long codigoUc);

    }

}
