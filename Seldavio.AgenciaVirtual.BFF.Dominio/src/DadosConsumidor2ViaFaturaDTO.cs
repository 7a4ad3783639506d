/// <summary>
/// Holds Id, Nome and Inscricao, outside any namespace, with no defaults.
/// </summary>
public class DadosConsumidor2ViaFaturaDTO
{
    public int Id { get; set; }

    public string Nome { get; set; }

    public string Inscricao { get; set; }
}
