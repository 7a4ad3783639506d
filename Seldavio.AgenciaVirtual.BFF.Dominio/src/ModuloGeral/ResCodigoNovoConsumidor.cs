/*
 * Returns a consumer's Id, Nome and Inscricao as plain settable properties.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class ResCodigoNovoConsumidor
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Inscricao { get; set; }
    }
}
