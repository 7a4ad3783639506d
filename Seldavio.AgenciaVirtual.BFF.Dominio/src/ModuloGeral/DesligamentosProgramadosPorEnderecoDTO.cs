/*
 * Address filter whose three nullable codes let a caller leave any level unset.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class DesligamentosProgramadosPorEnderecoDTO
    {
        public int? CodigoRua { get; set; }
        public int? CodigoBairro { get; set; }
        public int? CodigoMunicipio { get; set; }
    }
}
