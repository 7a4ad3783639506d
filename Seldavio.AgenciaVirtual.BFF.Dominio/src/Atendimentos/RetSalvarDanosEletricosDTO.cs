/*
 * Result of saving an electrical-damage claim, holding only an attendance code.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetSalvarDanosEletricosDTO
    {
        public int CodigoAtendimento { get; set; }
    }
}
