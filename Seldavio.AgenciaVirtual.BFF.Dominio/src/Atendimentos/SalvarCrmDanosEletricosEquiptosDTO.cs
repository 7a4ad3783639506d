/*
 * Per-equipment input with the same property names and types as CrmDanosEletricosEquiptos, so
 * values can be copied member for member. SalvarCrmDanosEletricosDTO does not reference this
 * class.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class SalvarCrmDanosEletricosEquiptosDTO
    {
        public int Id { get; set; }
        public string NumeroSerie { get; set; }
        public int Ano { get; set; }
        public string Modelo { get; set; }
        public string Marca { get; set; }
        public int Qtde { get; set; }
        public string Descricao { get; set; }
        public int CodigoEquipamento { get; set; }
        public string AcondiMedico { get; set; }
        public string ProblemaApresentado { get; set; }
    }
}
