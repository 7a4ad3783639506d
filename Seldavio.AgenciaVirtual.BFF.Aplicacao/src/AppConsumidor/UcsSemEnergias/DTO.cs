/*
 * Holds the power-outage status type nested inside DTO, so callers refer to it as
 * DTO.UcSemEnergiaDTO.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.UcsSemEnergias
{
    public class DTO
    {
        public class UcSemEnergiaDTO
        {
            public bool SemEnergia { get; set; }
            public int CodigoSolicitacao { get; set; }
            public DateTime PrevisaoRetorno { get; set; }
        }
    }
}
