namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// Request for one consumer unit's bills within a single year.
    /// </summary>
    public class RecuperarFaturasPorAnoDTO
    {
        /// <summary>
        /// Código da Unidade do Consumidor
        /// </summary>
        public long CodigoUc { get; set; }

        /// <summary>
        /// Ano 
        /// </summary>
        public int Ano { get; set; }
    }
}
