/*
 * Plain data carrier with no checks of its own: the parent service ticket, the unit, whose code is
 * a long, and the address fields sent for it.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    /// <summary>
    /// Delivery address asked for a unit.
    /// </summary>
    public class AtualizarDadosDeEntregaDTO
    {
        public int CodigoAtendimentoPai { get; set; }
        public long CodigoUc { get; set; }
        public string Uf { get; set; }
        public string Municipio { get; set; }
        public string Cep { get; set; }
        public string Bairro { get; set; }
        public string Complemento { get; set; }
        public string Endereco { get; set; }
    }
}
