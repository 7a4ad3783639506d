namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetTarifasClasseDTO
    {
        // Codigo da tarifa
        public string CodigoTarifa { get; set; }
        // nome tarifa
        public string NomeTarifa { get; set; }
        // codigo da classe
        public int CodigoClasse { get; set; }
        // nome classe
        public string NomeClasse { get; set; }
        // codigo subclasse
        public int CodigoSubClasse { get; set; }
        // nome subclasse
        public string NomeSubClasse { get; set; }

    }
}
