/*
 * Holds a company's Nome and Inscricao strings, with no logic.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetRecuperarNomeInscricaoEmpresa
    {
        public string Nome { get; set; }
        public string Inscricao { get; set; }
    }
}
