/*
 * Retrieval is keyed by a long codigoUc; saving takes a GerarDenunciaIrregularidadeDTO and returns
 * an Atendimento.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public interface IAplicDenunciaIrregularidade
    {
        RetDadosGerarDenunciaIrregularidadePosLoginDTO DadosGerarDenunciaIrregularidadePosLogin(long codigoUc);
        Atendimento SalvarDenunciaIrregularidade(GerarDenunciaIrregularidadeDTO dto);
    }
}
