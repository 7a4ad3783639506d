/*
 * Contract that lists subclasses from a CarregarInformacoesSubClasse input.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public interface IAplicSubClasse
    {
        List<RetSubClasseDTO> BuscarSubClasse(CarregarInformacoesSubClasse dto);
    }
}
