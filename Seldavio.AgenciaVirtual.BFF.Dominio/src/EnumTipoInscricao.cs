/*
 * Kind of Inscricao document: Cnpj is 1, Cpf is 2.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public enum EnumTipoInscricao
    {
        [Descricao("CNPJ")]
        Cnpj = 1,

        [Descricao("CPF")]
        Cpf = 2,
    }
}
