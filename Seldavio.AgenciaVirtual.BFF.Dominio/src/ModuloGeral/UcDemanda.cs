/*
 * One AnoMes with LimiteContratada and QtdeContratada figures for Np and Fp, all whole-number
 * ints, keyed by a long Id.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class UcDemanda
    {
        public long Id { get; set; }
        public System.DateTime AnoMes { get; set; }
        public int LimiteContratadaNp { get; set; }
        public int QtdeContratadaNp { get; set; }
        public int LimiteContratadaFp { get; set; }
        public int QtdeContratadaFp { get; set; }
    }
}
