/*
 * Carries TipoVerificacao plus CorDoTema, which starts as Cores.AzulForte when not set.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class AlteracaoCadastralDTO
    {
        public EnumValidacaoToken TipoVerificacao { get; set; }
        public string CorDoTema { get; set; } = Cores.AzulForte;
    }
}
