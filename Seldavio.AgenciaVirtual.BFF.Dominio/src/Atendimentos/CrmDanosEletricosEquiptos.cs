/*
 * One damaged appliance within a CrmDanosEletricos claim, giving serial number, year, model,
 * brand, quantity, description, equipment code and the problem it showed.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CrmDanosEletricosEquiptos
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
