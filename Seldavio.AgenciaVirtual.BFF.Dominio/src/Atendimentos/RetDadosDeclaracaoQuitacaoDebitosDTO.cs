/*
 * Data for the debt-settlement declaration: the UC, the holder's name and a list of years as
 * integers in ListaAno.
 */
using System.Collections.Generic;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetDadosDeclaracaoQuitacaoDebitosDTO
    {
        public long CodigoUc { get; set; }
        public string Nome { get; set; }
        public List<int> ListaAno { get; set; }
    }
}
