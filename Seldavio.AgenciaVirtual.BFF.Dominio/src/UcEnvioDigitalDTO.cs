/// <summary>
/// Carries only a long CodigoUc, outside any namespace.
/// </summary>
public class UcEnvioDigitalDTO
{
    public long CodigoUc { get; set; }
}
