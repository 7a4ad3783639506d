/*
 * Requests single printing of one invoice by request id, invoice code and calculation code, with
 * boolean switches for document printing and second copy.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class SelecionaFaturasImpressaoUnicaDTO
    {
        public string Guid { get; set; }
        public int CodigoFatura { get; set; }
        public long CodigoCalculo { get; set; }
        public bool ImpressaoDoc { get; set; }
        public bool SegundaVia { get; set; }
    }
}
