/*
 * Result of saving a public-lighting request, holding only an attendance code.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetSalvarIluminacaoPublicaDTO
    {
        public int CodigoAtendimento { get; set; }
    }
}
