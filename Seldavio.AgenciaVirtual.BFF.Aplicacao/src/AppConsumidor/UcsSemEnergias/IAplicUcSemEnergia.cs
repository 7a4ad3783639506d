
/*
 * Contract returning a nested DTO.UcSemEnergiaDTO for a long unit code.
 */
namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.UcsSemEnergias
{
    public interface IAplicUcSemEnergia
    {
        DTO.UcSemEnergiaDTO VerificarSeUCJaEstaSemEnergia(long codigoUc);
    }
}
