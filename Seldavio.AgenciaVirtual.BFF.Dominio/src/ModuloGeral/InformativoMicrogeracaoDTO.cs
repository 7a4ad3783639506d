/*
 * Carries a UC code, a month and a new informative text as one string.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class InformativoMicrogeracaoDTO
    {
        public long CodigoUc { get; set; }
        public DateTime AnoMes { get; set; }
        public string NovoInformativo { get; set; }
    }
}
