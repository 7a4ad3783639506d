/*
 * Carries one CodigoUc value as a long, with no logic.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class UcsAnterioresUsuarioDTO
    {
        public long CodigoUc { get; set; }
    }
}
