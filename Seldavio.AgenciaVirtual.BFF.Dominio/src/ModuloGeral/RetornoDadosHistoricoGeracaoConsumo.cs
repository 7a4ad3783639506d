/*
 * One month's generated, credited and balance figures as ints. The credited member is spelled
 * kwhCreditado, and serializers that use property names see that form.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetornoDadosHistoricoGeracaoConsumo
    {
        public DateTime AnoMes { get; set; }
        public int KwhGerado { get; set; }
        public int kwhCreditado { get; set; }
        public int Saldo { get; set; }
    }
}
