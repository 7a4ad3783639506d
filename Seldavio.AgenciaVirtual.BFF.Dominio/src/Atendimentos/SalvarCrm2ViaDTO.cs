/*
 * Save input for a second copy: attendance, reference month and unit.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class SalvarCrm2ViaDTO
    {
        public int CodigoAtendimento { get; set; }
        public DateTime AnoMes { get; set; }
        public long CodigoUc { get; set; }

    }
}
