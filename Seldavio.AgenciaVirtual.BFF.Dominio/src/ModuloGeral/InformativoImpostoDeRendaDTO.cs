using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// Request for a yearly tax statement; Ano is a DateTime and only its year is meaningful.
    /// </summary>
    public class InformativoImpostoDeRendaDTO
    {
        /// <summary>
        /// Código da Unidade do Consumidor
        /// </summary>
        public long CodigoUc { get; set; }

        /// <summary>
        /// Ano
        /// </summary>
        public DateTime Ano { get; set; }
    }
}
