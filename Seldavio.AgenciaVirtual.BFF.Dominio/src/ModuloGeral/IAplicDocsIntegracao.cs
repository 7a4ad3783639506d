/*
 * Contract that lists integration documents for a region code and a neighbourhood code.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicDocsIntegracao
    {
        List<DocsIntegracao> ListarDocsIntegracaoFornec(int codigoRegiao, int codigoBairro);
    }
}
