/*
 * Holds EmailUc and DocumentoImpresso, SomenteWhatsapp as a string, and a Destinatarios list that
 * stays null unless set.
 */
using System.Collections.Generic;

public class RecuperarDadosUcEnvioDigitalDTO
{
    public string EmailUc { get; set; }

    public string DocumentoImpresso { get; set; }

    public string SomenteWhatsapp { get; set; }

    public List<DestinatariosDTO> Destinatarios { get; set; }
}
