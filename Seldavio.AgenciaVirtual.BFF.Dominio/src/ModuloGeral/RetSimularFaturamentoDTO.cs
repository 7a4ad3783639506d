/*
 * Wraps the simulated bill lines; the list stays null until assigned.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetSimularFaturamentoDTO
    {
        public List<ItensSimulacaoFatDTO> ItensSimulacaoFatDto {get; set;}
    }
}
