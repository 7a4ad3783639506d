/*
 * Wraps the list of carousel invoice entries. The list is null until assigned.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetDadosDetalheFaturaCarrosselDTO
    {
        public List<FaturaCarrosselDTO> ListaFaturaCarrossel { get; set; }
    }
}
