/*
 * Request data whose Grupo setter rejects any string not among the EnumGrupo constants. The
 * constructor creates the nested UcTrMicrogeracao, so that member is non-null right after
 * construction. The enum-typed properties accept any value.
 */
using System;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class DadosRecuperarNovoUcTrMicrogerecaoDTO
    {
        /// <summary>
        /// Stays null until a value passes the Grupo check.
        /// </summary>
        private string _grupo;
        public string Grupo
        {
            get { return _grupo; }
            set
            {
                // The check runs before the assignment, so a rejected value throws a plain
                // Exception quoting the value and leaves the previous Grupo in place.
                if (!typeof(EnumGrupo).RetornaListaValoresConstantes().Contains(value)) { throw new Exception($"Não é possível utilizar {value}."); }
                _grupo = value;
            }
        }

        public EnumEnergiaIrrigacao EnergiaIrrigacao { get; set; }

        public EnumModalidadeTarifa Modalidade { get; set; }

        public UcTrMicrogeracao UcTrMicrogeracao { get; set; }

        public DadosRecuperarNovoUcTrMicrogerecaoDTO()
        {
            // Callers can set members of UcTrMicrogeracao at once without creating it first,
            // unless something later assigns null.
            UcTrMicrogeracao = new UcTrMicrogeracao();
        }
    }
}
