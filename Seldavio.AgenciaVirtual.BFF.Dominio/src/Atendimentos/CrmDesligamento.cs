/*
 * Disconnection request for a consumer unit, with its date, meter reading in kWh, requester,
 * status and notes. Its DesligamentoProgramado flag is checked on every assignment.
 */
using System;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CrmDesligamento
    {
        /// <summary>
        /// Backing field, null until the setter first succeeds.
        /// </summary>
        private string _desligamentoProgramado;

        public int Id { get; set; }
        public DateTime DataDesligamento { get; set; }
        public string UsuarioAnalise { get; set; }
        public string Fone { get; set; }
        public EnumStatusAtendWeb Status { get; set; }
        public DateTime DataHora { get; set; }
        public int? CodigoAtendimento { get; set; }
        public string Observacao { get; set; }
        public decimal LeituraKwh { get; set; }
        public long CodigoUc { get; set; }
        public int? CodigoAtendWeb { get; set; }
        public int? CodigoLogin { get; set; }
        public string Requerente { get; set; }

        public string DesligamentoProgramado
        {
            get
            {
                return _desligamentoProgramado;
            }
            set
            {
                // A value is accepted only if the collection RetornaListaValoresConstantes returns
                // for EnumSimNaoString contains it; that class declares the constants S and N. Any
                // other value throws a plain Exception whose message includes that value, and the
                // field keeps its previous value.
                if (!typeof(EnumSimNaoString).RetornaListaValoresConstantes().Contains(value))
                {
                    throw new Exception(string.Format("Não é possível utilizar {0}.", value));
                }
                _desligamentoProgramado = value;
            }
        }
        public string Inscricao { get; set; }
    }
}
