/*
 * Extends the fields of RetAutenticarDTO with two integers, Protocolo and OrigemAtendimento.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class GerarTokenDTO : RetAutenticarDTO
    {
        public int Protocolo { get; set; }
        public int OrigemAtendimento { get; set; }
    }
}
