/*
 * Holds an Id, the string UsaQuotas, an EnumRegistrarNf3e choice and the string
 * ControleVctoGrupoFat; the flags are strings, not bools.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class ParamComOutros
    {
        public int Id { get; set; }
        public string UsaQuotas { get; set; }
        public EnumRegistrarNf3e RegistrarNf3e { get; set; }
        public string ControleVctoGrupoFat { get; set; }
    }
}
