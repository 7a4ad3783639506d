/*
 * Zero-based, so Carta is 0 and the default; EnumFormaContatoAtendimento instead numbers Carta as
 * 1.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumMedicaoTensaoFormaComunicacaoCons
    {
        [Descricao("Carta")]
        Carta = 0,

        [Descricao("E-mail")]
        Email = 1,

        [Descricao("Telefone")]
        Telefone = 2
    }
}
