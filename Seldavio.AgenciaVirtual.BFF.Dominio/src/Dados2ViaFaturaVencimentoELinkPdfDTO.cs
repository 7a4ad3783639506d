/*
 * Holds a Vencimento date and a LinkPdf string, outside any namespace.
 */
using System;

public class Dados2ViaFaturaVencimentoELinkPdfDTO
{
    public DateTime Vencimento { get; set; }

    public string LinkPdf { get; set; }
}
