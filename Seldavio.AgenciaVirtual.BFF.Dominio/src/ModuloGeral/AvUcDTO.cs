/*
 * Holds a CodigoUc together with the Icone number and Apelido text attached to it, as plain
 * settable properties with no logic.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class AvUcDTO
    {
        public long CodigoUc { get; set; }
        public int  Icone { get; set; }
        public string Apelido { get; set; }
    }
}
