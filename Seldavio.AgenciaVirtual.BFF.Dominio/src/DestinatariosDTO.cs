/// <summary>
/// Pairs one Destinatario string with its EnumTipoEnvioDigital kind.
/// </summary>
public class DestinatariosDTO
{
    public string Destinatario { get; set; }

    public EnumTipoEnvioDigital TipoEnvioDigital { get; set; }
}
