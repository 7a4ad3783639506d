/*
 * Pairs a Codigo string with an Email string.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class ValidarCodigoRedefinicaoSenhaDTO
    {
        public string Codigo { get; set; }
        public string Email { get; set; }
    }
}
