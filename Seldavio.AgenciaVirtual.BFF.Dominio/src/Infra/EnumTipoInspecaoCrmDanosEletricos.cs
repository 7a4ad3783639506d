/*
 * Three members are numbered 1 to 3, each with a Descricao label; 0 matches no member.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public enum EnumTipoInspecaoCrmDanosEletricos
    {
        [Descricao("Na unidade consumidora")]
        NaUnidadeConsumidora = 1,

        [Descricao("Na empresa")]
        NaEmpresa = 2,

        [Descricao("Na empresa terceirizada")]
        NaEmpresaTerceirizada = 3
    }
}
