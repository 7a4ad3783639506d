/*
 * Wraps a single Descricao string with no other state or validation.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Seldavio.NetCore.Domain.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class TensaoFornecCom
    {
        public string Descricao { get; set; }
    }
}
