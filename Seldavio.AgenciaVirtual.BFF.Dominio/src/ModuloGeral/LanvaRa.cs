/*
 * Pairs an int Id with an API URL string and nothing else.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class LanvaRa
    {
        public int Id { get; set; }
        public string UrlApi { get; set; }

    }
}
