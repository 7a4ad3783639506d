/*
 * Values jump from 3 to 8, so 4 through 7 name no member; 0 is also unnamed.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumClassificacao
    {
        [Descricao("Energia")]
        Energia = 1,

        [Descricao("Serviços")]
        Servicos = 2,

        [Descricao("Convênios")]
        Convenios = 3,

        [Descricao("Outros c/ ICMS")]
        OutrosComIcms = 8,

        [Descricao("Outros")]
        Outros = 9
    }
}
