/*
 * Result of saving a self-reading, holding only an attendance code.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetSalvarAutoLeituraDTO
    {
        public int CodigoAtendimento { get; set; }
    }
}
