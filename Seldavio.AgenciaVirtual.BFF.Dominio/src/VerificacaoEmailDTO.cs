/*
 * Holds Email and TipoVerificacao, with CorDoTema starting as Cores.AzulForte unless the caller
 * sets another value.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class VerificacaoEmailDTO
    {
        public string Email { get; set; }
        public EnumValidacaoToken TipoVerificacao { get; set; }
        public string CorDoTema { get; set; } = Cores.AzulForte;
    }
}
