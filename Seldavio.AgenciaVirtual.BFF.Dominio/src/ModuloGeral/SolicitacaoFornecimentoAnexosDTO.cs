/*
 * Carries one attachment: a title, a file name and the raw file bytes in Foto.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class SolicitacaoFornecimentoAnexosDTO
    {
        public string Titulo { get; set; }
        public string NomeArquivo { get; set; }
        public byte[] Foto { get; set; }
    }
}
