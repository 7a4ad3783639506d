/*
 * Pairs a table Id with InicioVigencia, which reads DateTime.MinValue when unset.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class TarifasTabelas
    {
        public int Id { get; set; }
        public DateTime InicioVigencia { get; set; }
    }
}
