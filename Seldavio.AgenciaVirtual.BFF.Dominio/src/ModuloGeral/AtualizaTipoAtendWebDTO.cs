/*
 * Pairs an Id with a new TipoAtendWeb value, the same two properties Atendimento holds.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class AtualizaTipoAtendWebDTO
    {
        public int Id { get; set; }
        public string TipoAtendWeb { get; set; }
    }
}
