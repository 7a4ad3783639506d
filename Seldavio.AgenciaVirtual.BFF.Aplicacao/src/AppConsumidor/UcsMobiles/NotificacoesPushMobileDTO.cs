/*
 * Enums for push notifications, covering origin, status and target operating system. Origin and
 * status values step by ten, which leaves gaps between them. Only origin members carry Description
 * attributes with display text; these can be read through System.ComponentModel.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Seldavio.NetCore.Domain.Base.Entidades;
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.AppConsumidor.UcsMobiles
{
    public enum NotificacoesPushOrigem
    {
        /// <summary>
        /// Zero is named here, so an unset or default origin reads as Indefinido.
        /// </summary>
        [Description("Indefinido")] Indefinido = 0,
        [Description("Genérico")] Generico = 10,

        /// <summary>
        /// Notificação enviada em decorrência de desligamento programado.
        /// </summary>
        [Description("Desligamentos programados")]
        DesligProgramado = 20,

        /// <summary>
        /// Notificação enviada em decorrência de falha de fornecimento
        /// </summary>
        [Description("Aviso de falha de fornecimento")]
        AvisoFalhaFornecimento = 30
    }

    /// <summary>
    /// No member is zero, so default(NotificacoesPushStatus) is 0 and matches none of the named
    /// values.
    /// </summary>
    public enum NotificacoesPushStatus
    {
        Pendente = 10,
        Enviado = 20,
        Entregue = 30,
        Lido = 40,
        Cancelado = 50
    }

    /// <summary>
    /// Numbered 1 to 3 with no zero member, so a default value is not a named system.
    /// </summary>
    public enum SistemaOperacionalUcPush
    {
        Android = 1,
        iOS = 2,
        WindowsPhone = 3
    }
}
