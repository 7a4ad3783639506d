/*
 * Groups PIS and COFINS rates under an Id that is a DateTime rather than a number. There are four
 * decimal pairs: plain, associado, efetiva, and associado-efetiva.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class AliquotasPisCofins
    {
        public DateTime Id { get; set; }

        public decimal AliqCofinsAssocEfetiva { get; set; }

        public decimal AliqPisAssocEfetiva { get; set; }

        public decimal AliqCofinsEfetiva { get; set; }

        public decimal AliqPisEfetiva { get; set; }

        public decimal AliqCofinsAssociado { get; set; }

        public decimal AliqPisAssociado { get; set; }

        public decimal AliqPis { get; set; }

        public decimal AliqCofins { get; set; }
    }
}
