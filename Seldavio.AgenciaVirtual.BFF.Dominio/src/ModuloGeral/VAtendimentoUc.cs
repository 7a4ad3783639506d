/*
 * Flat record keyed by a long Id, holding street type and name and a number. It also has the
 * string flags MicroGeracao, TemAutoLeitura and Ligado, alongside the integer CodigoGrupoFat and
 * CodigoMotivoDeslig.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class VAtendimentoUc
    {
        public long Id { get; set; }
        public string RuasTipo { get; set; }
        public string RuasNome { get; set; }
        public int NumeroEndereco { get; set; }
        public string MicroGeracao { get; set; }
        public string TemAutoLeitura { get; set; }
        public string Ligado { get; set; }
        public int CodigoGrupoFat { get; set; }
        public int CodigoMotivoDeslig { get; set; }
    }
}
