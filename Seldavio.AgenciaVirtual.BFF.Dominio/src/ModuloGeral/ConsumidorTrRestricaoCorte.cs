/*
 * Pairs an Id with a Tipo code and a PermiteEmissao2via flag. Both are strings whose setters
 * accept only values found in the list that RetornaListaValoresConstantes builds from an
 * enumerator class, and throw otherwise. Both stay null until first assigned, because the getters
 * just return the backing fields.
 */
using System;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class ConsumidorTrRestricaoCorte
    {
        public int Id { get; set; }
        private string _tipo;
        public string Tipo
        {
            get
            {
                return _tipo;
            }
            set
            {
                // Any value outside the EnumRestricaoCorteTipo list throws, so a deserializer or
                // mapper writing an unknown code fails at this assignment instead of storing it.
                if (!typeof(EnumRestricaoCorteTipo).RetornaListaValoresConstantes().Contains(value))
                {
                    throw new Exception(string.Format("Não é possível utilizar {0}.", value));
                }
                else
                {
                    _tipo = value;
                }
            }
        }
        private string _permiteEmissao2via;
        public string PermiteEmissao2via
        {
            get
            {
                return _permiteEmissao2via;
            }
            set
            {
                // The throw comes before the assignment, so a rejected value leaves the earlier
                // _permiteEmissao2via in place.
                if (!typeof(EnumSimNaoString).RetornaListaValoresConstantes().Contains(value))
                {
                    throw new Exception(string.Format("Não é possível utilizar {0}.", value));
                }
                else
                {
                    _permiteEmissao2via = value;
                }
            }
        }
    }
}
