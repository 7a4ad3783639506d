/*
 * Holds, without logic or validation, the values sent to update a Uc's general data, plus an
 * optional nested set of bill-by-e-mail fields.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    /// <summary>
    /// When ReceberFaturaPorEmail is set, FaturaPorEmailDto carries the extra data for the
    /// bill-by-e-mail request.
    /// </summary>
    public class AtualizarDadosGeraisDaUcDTO
    {
        public int CodigoAtendimentoPai { get; set; }
        public long CodigoUc { get; set; }
        public int Icone { get; set; }
        public string Apelido { get; set; }
        public string Fone { get; set; }
        public string FoneCelular { get; set; }
        public string Email { get; set; }
        public string ReceberFaturaPorEmail { get; set; }
        /// <summary>
        /// Nothing here ties this to the flag, so it may be null or filled whatever
        /// ReceberFaturaPorEmail holds.
        /// </summary>
        public FaturaPorEmailDTO FaturaPorEmailDto { get; set; }
    }

    public class FaturaPorEmailDTO
    {
        public string Requerente { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// Separate from the outer Email, and no code here copies one into the other.
        /// </summary>
        public string Email { get; set; }
        public string DocumentoImpresso { get; set; }
    }
}
