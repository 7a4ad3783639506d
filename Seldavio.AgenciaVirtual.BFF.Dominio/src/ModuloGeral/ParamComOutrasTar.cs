/*
 * Holds an Id, a decimal TarifaFiscal and the string CodigoTarifaBxRenda.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class ParamComOutrasTar
    {
        public int Id { get; set; }
        public decimal TarifaFiscal { get; set; }
        public string CodigoTarifaBxRenda { get; set; }
    }
}
