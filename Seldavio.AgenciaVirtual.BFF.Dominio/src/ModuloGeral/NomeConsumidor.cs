/*
 * Wraps a consumer name string and is used as the Consumidor of HistoricoConsumoEvolucaoDTO.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class NomeConsumidor
    {
        public string Nome { get; set; }
    }
}
