/*
 * Digital delivery channels, e-mail or Whatsapp, declared in the global namespace.
 */
using Seldavio.NetCore.Infra.Base;

public enum EnumTipoEnvioDigital
{
    [Descricao("E-mail")]
    Email = 1,

    [Descricao("Whatsapp")]
    Whatsapp = 2,
}
