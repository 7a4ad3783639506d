/*
 * Outros is 0 and the default here, whereas EnumTipoDocE2 places Outros at 99; the other six
 * members run from 1 to 6.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumFormaContatoAtendimento
    {
        [Descricao("Outros")]
        Outros = 0,

        [Descricao("Carta")]
        Carta = 1,

        [Descricao("Telefone")]
        Telefone = 2,

        [Descricao("Empresa")]
        Empresa = 3,

        [Descricao("E-mail")]
        Email = 4,

        [Descricao("SMS")]
        Sms = 5,

        [Descricao("Verbalmente")]
        Verbalmente = 6
    }
}
