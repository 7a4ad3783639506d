/*
 * Catalogue entry for one kind of attendance: display order, enabled and favourite flags, group,
 * identification and descriptions. It also lists the CRM codes it maps to: classification,
 * subclassification, detail, parent tipology, tipology and service type.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class TipoAtendimento
    {
        public int Ordem { get; set; }
        public bool Habilitado { get; set; }
        public string Identificacao { get; set; }
        public string Grupo { get; set; }
        public string Descricao { get; set; }
        public EnumClassificacaoCRMCom Classificacao { get; set; }
        public int SubClassificacao { get; set; }
        public int Detalhe { get; set; }
        public bool Favorito { get; set; }
        public EnumTipologiaPaiCRM CodigoTipologiaPai { get; set; }
        public int CodigoTipologia { get; set; }
        public int CodigoTipoServicoIndger { get; set; }
        public string DescricaoAtendimento { get; set; }
    }
}
