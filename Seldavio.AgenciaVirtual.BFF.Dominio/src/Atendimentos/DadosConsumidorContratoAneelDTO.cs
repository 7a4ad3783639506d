/*
 * Consumer data for contract printing: an integer Id, Nome and Inscricao.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class DadosConsumidorContratoAneelDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Inscricao { get; set; }
    }
}
