/*
 * One printed adhesion contract. It records its sequence number, the process it belongs to, its
 * origin as an enum, the ContratoImpresso text and the date and time.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class ContratoAdesaoImpressaoDTO
    {
        public int CodigoSequencial { get; set; }
        public int CodigoProcesso { get; set; }
        public EnumContratoAdesaoImpressaoOrigemContrato OrigemContrato { get; set; }
        public string ContratoImpresso { get; set; }
        public DateTime DataHora { get; set; }
    }
}
