/*
 * Builds the response shape for company information by grouping data into Contato, Endereco,
 * Servicos and Cores objects. Alongside them sit the logo URL, an Empresa object, a name and a
 * UsaFlexPag switch. The parent never creates the nested objects, so each is null until a caller
 * assigns it.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class Contato
    {
        public string DddFone { get; set; }
        public string Fone { get; set; }
    }
    /// <summary>
    /// Cor holds only two colour strings. RetBuscaInformacoesEmpresa does not reference it and uses
    /// Cores instead.
    /// </summary>
    public class Cor
    {
        public string Primeira { get; set; }
        public string Terceira { get; set; }
    }
    public class Endereco
    {
        public string Municipio { get; set; }
        public string Bairro { get; set; }
        public string Rua { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Cep { get; set; }
        public string Uf { get; set; }
        /// <summary>
        /// Both Numero and NumeroEnd are present and nothing here links them, so setting one leaves
        /// the other null.
        /// </summary>
        public string NumeroEnd { get; set; }
    }
    public class Servicos
    {
        public string UsaInformarFaltaEnergia { get; set; }
        public string UsaReparoIluminacaoPub { get; set; }
        public string UsaAfericaoMedidor { get; set; }
        public string UsaSolfornec { get; set; }
        public string UsaDenunciaIrreg { get; set; }
        public string UsaDanosEletricos { get; set; }
        public string UsaDesligamentoUnidade { get; set; }
        public string UsaRemocaoPoste { get; set; }
        public string UsaNiveisTensao { get; set; }
        public string UsaInformarAutoleitura { get; set; }
        public string UsaCopiaGravacao { get; set; }
        public string UsaEncerramentoContratual { get; set; }
        public string UsaOutros { get; set; }
        public string UsaSegundaViaRapida { get; set; }
        public string UsaDesligamentoAvLogin { get; set; }
        public string UsaFaltaEnergiaAvLogin { get; set; }
        public string UsaDenunciaIrregularidadeAvLogin { get; set; }
        /// <summary>
        /// UsaDocumentos has no field of that name in InformacoesEmpresaDTO.
        /// </summary>
        public string UsaDocumentos { get; set; }
        public string UsaDigitoUc { get; set; }
        public string UsaTrocaTitularidade { get; set; }
        public string UsaExtratoLeituraGdAv { get; set; }
    }
    public class Cores
    {
        public string CorContraste { get; set; }
        public string CorPrimeira { get; set; }
        public string CorSegunda1 { get; set; }
        public string CorSegunda2 { get; set; }
        public string CorTerceira { get; set; }
        public string CorInformacao { get; set; }
        public string CorTexto { get; set; }
        public string CorTexto2 { get; set; }
        public string CorAviso { get; set; }
        public string CorErro { get; set; }
    }
    public class RetBuscaInformacoesEmpresa
    {
        public Contato Contato { get; set; }
        public Endereco Endereco { get; set; }
        public string UrlLogotipo { get; set; }
        public Empresa InfosEmpresa { get; set; }
        public Servicos Servicos { get; set; }
        public Cores Cores { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// UsaFlexPag is a bool, unlike the string Usa* switches in Servicos, so it defaults to
        /// false rather than null.
        /// </summary>
        public bool UsaFlexPag { get; set; }
    }
}
