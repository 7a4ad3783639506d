/*
 * Wraps a single TokenExterno string, with no default.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class RetTokenExterno
    {
        public string TokenExterno { get; set; }
    }
}
