/*
 * Entity for a disconnection reason whose string flags each accept only values from a fixed
 * constant class. Five flags use EnumSimNaoString, and the other two use
 * EnumDesligamentoProgramado and EnumDesligamentoTecnico. Each validating setter throws a plain
 * Exception naming the rejected value and keeps the old value. Suspenso turns a UC situation, a
 * technical flag and an access flag into an EnumSuspenso code cast to int, and returns 0 when the
 * situation is not Suspenso.
 */
using System;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.MotivoDesligamento
{
    public class MotivoDesligamento : Identificador
    {
        /// <summary>
        /// Backing fields stay null until their setters accept a value, because nothing sets them
        /// at construction.
        /// </summary>
        private string _desligamentoProgramado;

        private string _desligamentoTecnico;

        private string _disponivelCallcenter;

        private string _exportaCarga;

        private string _gerarSolicitacao;

        private string _impedimentoAcesso;

        private string _saiFichaLeitura;
        public string ImpedimentoAcesso
        {
            get { return _impedimentoAcesso; }
            set
            {
                if (!typeof(EnumSimNaoString).RetornaListaValoresConstantes().Contains(value)) { throw new Exception($"Não é possível utilizar {value}."); }
                _impedimentoAcesso = value;
            }
        }

        public string DesligamentoProgramado
        {
            get { return _desligamentoProgramado; }
            set
            {
                // The constants come from EnumDesligamentoProgramado, so only S or N passes, and
                // even a lowercase s throws.
                if (!typeof(EnumDesligamentoProgramado).RetornaListaValoresConstantes().Contains(value)) { throw new Exception($"Não é possível utilizar {value}."); }
                _desligamentoProgramado = value;
            }
        }

        public string DesligamentoTecnico
        {
            get { return _desligamentoTecnico; }
            set
            {
                if (!typeof(EnumDesligamentoTecnico).RetornaListaValoresConstantes().Contains(value)) { throw new Exception($"Não é possível utilizar {value}."); }
                _desligamentoTecnico = value;
            }
        }

        public string DisponivelCallcenter
        {
            get { return _disponivelCallcenter; }
            set
            {
                if (!typeof(EnumSimNaoString).RetornaListaValoresConstantes().Contains(value)) { throw new Exception($"Não é possível utilizar {value}."); }
                _disponivelCallcenter = value;
            }
        }

        /// <summary>
        /// Typed as an enum with no check, unlike the string flags around it.
        /// </summary>
        public EnumSituacaoUc SituacaoUc { get; set; }

        public string ExportaCarga
        {
            get { return _exportaCarga; }
            set
            {
                if (!typeof(EnumSimNaoString).RetornaListaValoresConstantes().Contains(value)) { throw new Exception($"Não é possível utilizar {value}."); }
                _exportaCarga = value;
            }
        }

        public string GerarSolicitacao
        {
            get { return _gerarSolicitacao; }
            set
            {
                if (!typeof(EnumSimNaoString).RetornaListaValoresConstantes().Contains(value)) { throw new Exception($"Não é possível utilizar {value}.");}
                _gerarSolicitacao = value;
            }
        }

        public string SaiFichaLeitura
        {
            get { return _saiFichaLeitura; }
            set
            {
                if (!typeof(EnumSimNaoString).RetornaListaValoresConstantes().Contains(value)) { throw new Exception($"Não é possível utilizar {value}."); }
                _saiFichaLeitura = value;
            }
        }

        /// <summary>
        /// Nome, CodigoServico and TipoServico take any value. CodigoServico is nullable, so null
        /// means the reason has no service code.
        /// </summary>
        public string Nome { get; set; }
        public int? CodigoServico { get; set; }
        public TipoServico TipoServico { get; set; }

        /// <summary>
        /// Reads only its arguments and never this instance's properties, so a caller must pass the
        /// values it wants tested, such as this object's SituacaoUc, DesligamentoTecnico and
        /// ImpedimentoAcesso.
        /// </summary>
        public int Suspenso(EnumSituacaoUc situacaoUc, string desligamentoTecnico, string impedimentoAcesso)
        {
            // Any other situation returns 0 at once, whatever the two flags hold.
            if (situacaoUc == EnumSituacaoUc.Suspenso)
            {
                // Example: technical flag S with the access flag equal to EnumSimNaoString.Nao
                // gives EnumSuspenso.DesligamentoTecnico.
                if (desligamentoTecnico == EnumDesligamentoTecnico.DesligamentoTecnico && impedimentoAcesso == EnumSimNaoString.Nao) { return (int)EnumSuspenso.DesligamentoTecnico; }

                // Example: flag N with the access flag equal to EnumSimNaoString.Sim gives
                // ImpedimentoDeAcesso. S combined with Sim matches neither test.
                if (desligamentoTecnico == EnumDesligamentoTecnico.FaltaDePagamento && impedimentoAcesso == EnumSimNaoString.Sim) { return (int)EnumSuspenso.ImpedimentoDeAcesso; }

                // Fallback for every other suspended combination, including S with Sim, N with
                // Nao, and unrecognized flags such as null.
                return (int)EnumSuspenso.FaltaDePagamento;
            }

            return 0;
        }
    }
}
