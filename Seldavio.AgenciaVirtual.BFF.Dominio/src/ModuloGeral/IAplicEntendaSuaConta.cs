/*
 * Contract that returns the URL of the page that explains the bill.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicEntendaSuaConta
    {

        String RecuperarUrlEntendaSuaConta();

    }
}
