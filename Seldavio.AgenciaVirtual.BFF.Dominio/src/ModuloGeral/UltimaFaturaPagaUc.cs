/*
 * Holds a unit's last paid invoice: code, competence, due date, total and payment date, with no
 * logic.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class UltimaFaturaPagaUc
    {
        public int CodigoFatura { get; set; }

        public DateTime AnoMes { get; set; }

        public DateTime Vencimento { get; set; }

        public decimal ValorTotal { get; set; }

        public DateTime DataPagamento { get; set; }
    }
}
