/// <summary>
/// A flat property bag with no namespace, constructor or defaults. It has int codes for the
/// atendimento, its parent, classification, subclassification, Detalhe and tipologia, a long
/// CodigoUc, and plain strings for the rest.
/// </summary>
public class AtualizarAtendimentoAlteracaoCadastralDTO
{
    public int CodigoAtendimento { get; set; }

    public int CodigoAtendimentoPai { get; set; }

    public long CodigoUc { get; set; }

    public string Descricao { get; set; }

    public string Procedente { get; set; }


    public int Classificacao { get; set; }

    public int SubClassificacao { get; set; }

    public int CodigoConsumidor { get; set; }

    public string Requerente { get; set; }

    public string InscricaoRequerente { get; set; }

    public string ServicoSemUc { get; set; }


    public int Detalhe { get; set; }
    public int CodigoTipologia { get; set; }
}
