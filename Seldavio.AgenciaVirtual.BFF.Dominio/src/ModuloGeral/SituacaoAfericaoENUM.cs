using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// Situation of a meter check in the check bulletin.
    /// </summary>
    public enum SituacaoAfericaoENUM
    {
        [Descricao("Em aferição")]
        EmAfericao = 1,

        [Descricao("Aferição encerrada")]
        EncerradaAfericao = 2
    }

    /// <summary>
    /// Situation of the report of an in-house meter check.
    /// </summary>
    public enum SituacaoLaudoInternoENUM
    {
        [Descricao("Medidor próprio")]
        MedidorProprio = 1,

        [Descricao("Laudo enviado ao consumidor")]
        LaudoEnviadoConsumidor = 2
    }

    /// <summary>
    /// Situation of the report of a batch meter check.
    /// </summary>
    public enum SituacaoLaudoEmSerieENUM
    {
        [Descricao("Medidor próprio")]
        MedidorProprio = 1,

        [Descricao("Laudo enviado ao consumidor")]
        LaudoEnviadoConsumidor = 2
    }
}
