/*
 * Carries only a long Id; it holds no address field.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Domain.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class UcEmail
    {
        public long Id { get; set; }
    }
}
