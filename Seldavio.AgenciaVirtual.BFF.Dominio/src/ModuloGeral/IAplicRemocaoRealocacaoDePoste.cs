/*
 * Contract for pole removal or relocation requests, which return an int, plus the message data for
 * that form.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicRemocaoRealocacaoDePoste
    {
        int RemoverRealocarPoste(RemocaoRecolocacaoDePoste dto);
        RetDadosMsgRemocaoPostesAvDTO DadosMsgRemocaoPostesAv();
    }
}
