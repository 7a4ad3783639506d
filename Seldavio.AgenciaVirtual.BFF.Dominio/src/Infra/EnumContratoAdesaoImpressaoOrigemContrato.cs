/*
 * Three members are numbered 0 to 2, so an uninitialized field of this type reads as
 * BoletimCadastro.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumContratoAdesaoImpressaoOrigemContrato
    {
        [Descricao("Boletim cadastro")]
        BoletimCadastro = 0,

        [Descricao("Boletim troca morador")]
        BoletimTrocaMorador = 1,

        [Descricao("Fatura débito")]
        FaturaDebito = 2
    }
}
