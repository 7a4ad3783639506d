/*
 * Disconnection request row with a numeric Id, a date range and a nested Uc that starts null.
 * CodigoUc is stored apart from the Uc object.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class VCrmSolicitacaoDeslig
    {
        public int Id { get; set; }
        public DateTime DataFinal { get; set; }
        public DateTime DataInicio { get; set; }
        public string Observacao { get; set; }
        public long CodigoUc { get; set; }
        public Uc Uc{ get; set; }        
    }
}
