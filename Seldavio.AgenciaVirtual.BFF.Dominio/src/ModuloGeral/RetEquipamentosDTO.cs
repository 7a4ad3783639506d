/*
 * Describes one equipment item with its integer wattage and the group it belongs to, with no
 * logic.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetEquipamentosDTO
    {
        public int CodigoEquipamento { get; set; }
        public string NomeEquipamento { get; set; }
        public int PotenciaWatts { get; set; }
        public int CodigoGrupoEquipamento { get; set; }
        public string NomeGrupoEquipamento { get; set; }
    }
}
