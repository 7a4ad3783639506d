/*
 * Names an e-mail attachment by Nome and Filename, carrying no file contents.
 */
namespace Seldavio.E2.Com.Aplicacao
{
    public class GerarEmailSeldavioAnexoArquivoDto
    {        
        public string Nome { get; set; }
        public string Filename { get; set; }
    }
}
