/*
 * Holds an invoice code, its competence month and its total for a carousel entry.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class FaturaCarrosselDTO
    {
        public int CodigoFatura { get; set; }
        public DateTime AnoMes { get; set; }
        public decimal ValorTotal { get; set; }
    }
}
