/*
 * Members run from 1 to 7 and then jump to 99 for Outros, leaving 8 to 98 unused; 0 is also
 * unnamed, so an unset value matches no member.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public enum EnumTipoDocE2
    {
        [Descricao("CPF/CNPJ")]
        CpfCnpj = 1,

        [Descricao("CI/IE")]
        CiIe = 2,

        [Descricao("Baixa Renda")]
        BaixaRenda = 3,

        [Descricao("Produtor Rural")]
        ProdutorRural = 4,

        [Descricao("Serviço Essencial")]
        ServicoEssencial = 5,

        [Descricao("Necessita projeto elétrico")]
        NecessitaProjetoEletrico = 6,

        [Descricao("Escritura Pública")]
        EscrituraPublica = 7,

        [Descricao("Outros")]
        Outros = 99
    }
}
