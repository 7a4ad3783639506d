/*
 * Numbered from 1, so default(EnumAutorizacaoConvenios), which is 0, names no member.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumAutorizacaoConvenios
    {
        [Descricao("Telefone")]
        Telefone = 1,

        [Descricao("Pessoal/Impressa")]
        PessoalImpressa = 2,

        [Descricao("Automática")]
        Automatica = 3
    }
}
