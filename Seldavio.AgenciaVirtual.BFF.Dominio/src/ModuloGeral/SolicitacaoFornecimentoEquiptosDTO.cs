/*
 * Lists one equipment entry by code, with its quantity and wattage.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class SolicitacaoFornecimentoEquiptosDTO
    {
        public int CodigoEquipamento { get; set; }
        public int Qtde { get; set; }
        public int Watts { get; set; }
    }
}
