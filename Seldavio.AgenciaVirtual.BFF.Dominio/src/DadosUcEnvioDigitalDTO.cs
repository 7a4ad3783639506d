/*
 * Holds digital delivery data for one Uc: consumer code and name, DocumentoImpresso, e-mail, user
 * and timestamp, plus two string lists.
 */
using System;
using System.Collections.Generic;

public class DadosUcEnvioDigitalDTO
{
    /// <summary>
    /// Both lists start empty rather than null, so callers can Add at once; the setters can still
    /// replace them.
    /// </summary>
    public DadosUcEnvioDigitalDTO()
    {
        ListaUcEmailAddDto = new List<string>();
        ListaCelulares = new List<string>();
    }

    public long CodigoUc { get; set; }

    public int CodigoConsumidor { get; set; }

    public string NomeConsumidor { get; set; }

    public string DocumentoImpresso { get; set; }

    public string EmailUc { get; set; }

    public string Usuario { get; set; }

    public DateTime DataHora { get; set; }

    public List<string> ListaUcEmailAddDto { get; set; }

    public List<string> ListaCelulares { get; set; }
}
