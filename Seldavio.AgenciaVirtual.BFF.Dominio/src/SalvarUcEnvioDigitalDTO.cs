/*
 * Has the same Uc, document and e-mail fields as DadosUcEnvioDigitalDTO, but its two lists start
 * null, not empty.
 */
using System.Collections.Generic;

public class SalvarUcEnvioDigitalDTO
{
    public long CodigoUc { get; set; }

    public string DocumentoImpresso { get; set; }

    public string EmailUc { get; set; }

    public List<string> ListaUcEmailAddDto { get; set; }

    public List<string> ListaCelulares { get; set; }
}
