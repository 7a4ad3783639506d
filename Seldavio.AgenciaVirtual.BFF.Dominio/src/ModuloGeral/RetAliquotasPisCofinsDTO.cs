/*
 * Holds a Competencia date with the Cofins and Pis rates, a reduced form of AliquotasPisCofins.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetAliquotasPisCofinsDTO
    {
        public DateTime Competencia { get; set; }

        public decimal AliquotaCofins { get; set; }

        public decimal AliquotaPis { get; set; }
    }
}
