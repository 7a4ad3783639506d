/*
 * Holds an Id and the single string parameter PcDiferenteSocioNSocio.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class ParamComTributos
    {
        public int Id { get; set; }
        public string PcDiferenteSocioNSocio { get; set; }
    }
}
