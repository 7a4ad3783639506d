/*
 * Declares two plain data classes with the same seventeen properties describing a company: names,
 * address, phones, registration, email and web page. Neither class has constructors, behaviour or
 * validation, so each property stays null or zero until a caller sets it, and moving data between
 * them means copying every property by hand.
 */
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    /// <summary>
    /// CodigoEmpresaTenant is an int and CodigoCidade a string.
    /// </summary>
    public class Empresa
    {
        public int CodigoEmpresaTenant { get; set; }
        public string Nome { get; set; }
        public string Fone { get; set; }
        public string DddFone { get; set; }
        public string Cep { get; set; }
        public string Bairro { get; set; }
        public string NumeroEnd { get; set; }
        public string Endereco { get; set; }
        public string ComplEndereco { get; set; }
        public string CodigoCidade { get; set; }
        /// <summary>
        /// Cidade and CodigoCidade are set separately, and nothing here keeps the code matching the
        /// referenced city.
        /// </summary>
        public Cidade Cidade { get; set; }
        public string Apelido { get; set; }
        public string RazaoSocial { get; set; }
        public string Inscricao { get; set; }
        public string Email { get; set; }
        public string Fone0800 { get; set; }
        public string PaginaWeb { get; set; }

    }
    /// <summary>
    /// Mirrors Empresa property for property, so adding or renaming a property in one class needs
    /// the same change here.
    /// </summary>
    public class DTOEmpresa
    {
        public int CodigoEmpresaTenant { get; set; }
        public string Nome { get; set; }
        public string Fone { get; set; }
        public string DddFone { get; set; }
        public string Cep { get; set; }
        public string Bairro { get; set; }
        public string NumeroEnd { get; set; }
        public string Endereco { get; set; }
        public string ComplEndereco { get; set; }
        public string CodigoCidade { get; set; }
        /// <summary>
        /// Holds the same Cidade type as Empresa, so this class carries a nested object rather than
        /// flattened city fields.
        /// </summary>
        public Cidade Cidade { get; set; }
        public string Apelido { get; set; }
        public string RazaoSocial { get; set; }
        public string Inscricao { get; set; }
        public string Email { get; set; }
        public string Fone0800 { get; set; }
        public string PaginaWeb { get; set; }
    }
}
