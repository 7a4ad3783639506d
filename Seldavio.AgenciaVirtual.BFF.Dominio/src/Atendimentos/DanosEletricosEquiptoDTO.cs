/*
 * One equipment item in an electrical-damage claim: type, quantity, year, make, model, serial
 * number and reported problem. SalvarDanosEletricosDTO carries a list of these.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class DanosEletricosEquiptoDTO
    {
        public string TipoEquipamento { get; set; }

        public int Qtde { get; set; }

        public string AcondicionamentoPerecivel { get; set; }

        public int Ano { get; set; }

        public string Modelo { get; set; }

        public string Marca { get; set; }

        public string NumeroSerie { get; set; }

        public string ProblemaApresentado { get; set; }
    }
}
