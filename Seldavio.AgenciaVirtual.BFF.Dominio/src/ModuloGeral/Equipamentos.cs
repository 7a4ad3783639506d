/*
 * Describes an equipment item with its wattage and group code, plus a nested group object that
 * holds only a name and is not kept in step with the code.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class Equipamentos
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public int Watts { get; set; }
        public int CodigoGrupoEquipamento { get; set; }
        public GrupoEquipamentos GrupoEquipamentos { get; set; }
    }

    public class GrupoEquipamentos
    {
        public string Nome { get; set; }
    }
}
