/*
 * Holds only an int Id and has no other data.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class Solicitacoes
    {
        public int Id { get; set;}
    }
}
