/*
 * Holds a billing closing keyed by a DateTime Id, with its validity start and the Bandeira and
 * BandeiraPatamar enum values.
 */
using Seldavio.NetCore.Domain.Base.Entidades;
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class FechamentoFaturamento
    {
        public DateTime Id{ get; set; }
        public DateTime InicioVigencia { get; set; }
        public EnumBandeira Bandeira { get; set; }
        public EnumBandeiraPatamar BandeiraPatamar { get; set; }    
    }
}
