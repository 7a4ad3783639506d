/*
 * Holds a single integer CodigoAtendimento, with no other data or logic.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class ResBuscaAtendimentosComAnexos
    {
        public int CodigoAtendimento { get; set; }
    }
}
