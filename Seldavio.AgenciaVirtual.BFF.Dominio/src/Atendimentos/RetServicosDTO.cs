/*
 * One row of the list held by RetServicosSolicitadosDTO. It carries service and attendance codes,
 * name, status, opening and expected-completion dates, requester, address, description, tipology,
 * type, observation and subclassification.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetServicosDTO
    {
        public EnumTipoServicoSolicitado TipoServicoSolicitado { get; set; }

        public int CodigoServico { get; set; }

        public string NomeServico { get; set; }

        public DateTime DataAbertura { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// Non-nullable, so a row whose forecast was never set still carries DateTime.MinValue.
        /// </summary>
        public DateTime PrevisaoConclusao { get; set; }

        public int CodigoAtendimento { get; set; }

        public string Requerente { get; set; }

        public string Endereco { get; set; }

        public string Descricao { get; set; }

        public int CodigoTipologia { get; set; }

        public int TipoServico { get; set; }

        public string NomeTipo { get; set; }

        public string Observacao { get; set; }

        public int Subclassificacao { get; set; }
    }
}
