/*
 * Cut-restriction record with two validated strings. Tipo must be one of the
 * EnumRestricaoCorteTipo constants and PermiteEmissao2via one of the EnumSimNaoString constants.
 * Each setter throws a plain Exception naming the value and keeps the old value.
 */
using System;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class UcTrRestricaoCorte
    {
        /// <summary>
        /// Both backing fields are null until a valid value is set.
        /// </summary>
        private string _permiteEmissao2via;

        private string _tipo;
        public long Id { get; set; }


        public string Tipo
        {
            get { return _tipo; }
            set
            {
                if (!typeof(EnumRestricaoCorteTipo).RetornaListaValoresConstantes().Contains(value)) { throw new Exception($"Não é possível utilizar {value}."); }
                _tipo = value;
            }
        }

        public string PermiteEmissao2via
        {
            get { return _permiteEmissao2via; }
            set
            {
                if (!typeof(EnumSimNaoString).RetornaListaValoresConstantes().Contains(value)) { throw new Exception($"Não é possível utilizar {value}."); }
                _permiteEmissao2via = value;
            }
        }
    }
}
