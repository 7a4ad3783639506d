/*
 * Flat record of Id, CodigoAtendimentoPai, Descricao and CodigoTipologia with no validation;
 * Descricao may be null.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class ExisteAtendimentoTaxasTarifasDTO
    {
        public int Id { get; set; }
        public int CodigoAtendimentoPai { get; set; }
        public string Descricao { get; set; }
        public int CodigoTipologia { get; set; }
    }
}
