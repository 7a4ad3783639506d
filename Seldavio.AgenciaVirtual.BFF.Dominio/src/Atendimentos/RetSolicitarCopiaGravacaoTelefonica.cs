/*
 * Result of requesting a phone-recording copy, holding only an attendance code.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetSolicitarCopiaGravacaoTelefonica
    {
        public int CodigoAtendimento { get; set; }
    }
}
