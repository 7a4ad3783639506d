/*
 * Ties a long Id to AnoMesFim and DataHora; unset dates read DateTime.MinValue.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class UcMicroGeracaoInfInjecao
    {
        public long Id { get; set; }
        public DateTime AnoMesFim { get; set; }
        public DateTime DataHora { get; set; }
    }
}
