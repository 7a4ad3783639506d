/*
 * Links a long UC code to an int consumer code and a name.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class DadosUcConsumidor
    {
        public long CodigoUc { get; set; }

        public int CodigoConsumidor { get; set; }

        public string NomeConsumidor { get; set; }
    }
}
