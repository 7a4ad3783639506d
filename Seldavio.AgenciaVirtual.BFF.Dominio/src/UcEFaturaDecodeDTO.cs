/// <summary>
/// Pairs a long CodigoUc with an int CodigoFatura.
/// </summary>
public class UcEFaturaDecodeDTO
{
    public long CodigoUc { get; set; }

    public int CodigoFatura { get; set; }
}
