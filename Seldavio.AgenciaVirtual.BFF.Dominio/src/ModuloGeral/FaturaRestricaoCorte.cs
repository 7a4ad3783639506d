/*
 * Holds an invoice's cut-restriction status and a second-copy permission string that accepts only
 * the constant values declared on EnumSimNaoString.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Infra = Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class FaturaRestricaoCorte
    {
        public int Id { get; set; }
        private string _permiteEmissao2via;
        public Infra.EnumRestricaoCorteSituacao Situacao { get; set; }

        public string PermiteEmissao2via
        {
            get => _permiteEmissao2via;
            // The setter throws before it assigns, so a rejected value leaves the previous value
            // in place. The field is null until the first accepted set.
            set
            {
                if (!typeof(Infra.EnumSimNaoString).RetornaListaValoresConstantes().Contains(value))
                {
                    throw new Exception($"Não é possível utilizar {value}.");
                }

                _permiteEmissao2via = value;
            }
        }
    }
}
