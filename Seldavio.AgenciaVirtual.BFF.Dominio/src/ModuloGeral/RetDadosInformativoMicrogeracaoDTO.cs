/*
 * List of months as DateTime values. It starts null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetDadosInformativoMicrogeracaoDTO
    {
        public List<DateTime> ListaAnoMes { get; set; }
    }
}
