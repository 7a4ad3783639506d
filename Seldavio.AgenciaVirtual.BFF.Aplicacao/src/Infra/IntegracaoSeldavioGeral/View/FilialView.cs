/*
 * Plain data holder for Filial values: Id, names, inscription, address fields and a city code.
 */
namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra.IntegracaoSeldavioGeral.View
{
    public class FilialView
    {
        public int Id { get; set; }
        public string Apelido { get; set; }
        public string NomeFantasia { get; set; }
        /// <summary>
        /// Has no setter and always returns Apelido, so it cannot hold a separate value.
        /// </summary>
        public string Nome { get { return Apelido;} }
        public string Inscricao { get; set; }
        public string Endereco { get; set; }
        public string NumEndereco { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string ComplEndereco { get; set; }
        public int CodigoCidade { get; set; }
    }
}
