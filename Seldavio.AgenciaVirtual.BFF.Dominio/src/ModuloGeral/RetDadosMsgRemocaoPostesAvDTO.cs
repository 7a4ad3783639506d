/*
 * Returns three strings for the pole-removal message: a display switch, a title and a body.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetDadosMsgRemocaoPostesAvDTO
    {
        public string ExibirMsgRemocaoPostesAv { get; set; }
        public string TituloMsgRemocaoPostesAv { get; set; }
        public string CorpoMsgRemocaoPostesAv { get; set; }
    }
}
