/*
 * Holds one attachment with its atendimento and consumer codes; Foto holds the content as raw
 * bytes.
 */
namespace Seldavio.E2.PainelNF3e.Dominio.Infra.DTOs
{
    public class InserirDocsDTO
    {
        public string Titulo { get; set; }

        public string NomeArquivo { get; set; }

        public int CodigoAtendimento { get; set; }

        public int CodigoConsumidor { get; set; }

        public byte[] Foto { get; set; }
    }
}
