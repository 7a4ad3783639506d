/*
 * Flat view of one convenio: its code and description, its type and contribution amount, who
 * requested and who authorized it, and its contract and expected end dates. Ativo is a free string
 * with no check on what it holds.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class ConvenioDTO
    {
        public int CodigoConvenio { get; set; }
        public string Descricao { get; set; }
        public string ResponsavelSolicitacao { get; set; }
        public EnumTipoConvenioConvenios TipoConvenio { get; set; }
        public decimal ValorContribuicao { get; set; }
        public string ResponsavelAutorizacao { get; set; }
        public DateTime DataContratacao { get; set; }
        public DateTime PrevisaoTermino { get; set; }
        public string Ativo { get; set; }
    }
}
