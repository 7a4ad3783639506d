/*
 * Tipology entry that extends Identificador with a single text Descricao.
 */
using Seldavio.NetCore.Domain.Base.Entidades;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class AtendimentoTipologia: Identificador
    {
        public string Descricao { get; set; }
    }
}
