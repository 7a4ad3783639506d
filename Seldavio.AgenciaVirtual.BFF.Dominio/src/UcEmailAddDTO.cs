/// <summary>
/// Pairs the CodigoSequencial number with one EmailAdd address.
/// </summary>
public class UcEmailAddDTO
{
    public int CodigoSequencial { get; set; }
    public string EmailAdd { get; set; }
}
