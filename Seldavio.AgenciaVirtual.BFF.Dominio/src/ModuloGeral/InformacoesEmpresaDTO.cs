/*
 * Flat carrier of company settings: name, address and document, a set of Usa* feature switches,
 * Cor*Av colour values and a logo URL. Every field is a string, including the switches, and
 * nothing here parses or checks them. RetBuscaInformacoesEmpresa groups the same kind of data into
 * nested objects, but several names differ. For example, UsaDenunciaIrregAvLogin here matches
 * UsaDenunciaIrregularidadeAvLogin there, and CorPrimeiraAv matches Cores.CorPrimeira. Copying
 * between them by matching names would leave those properties null.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class InformacoesEmpresaDTO
    {
        public string Nome { get; set; }
        public string Cep { get; set; }
        public string Bairro { get; set; }
        public string Inscricao { get; set; }
        public string NumeroEnd { get; set; }
        public string Endereco { get; set; }
        public string CidadeNome { get; set; }
        public string Uf { get; set; }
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
        public string UsaDenunciaIrregAvLogin { get; set; }
        public string UsaDesligamentoAvLogin { get; set; }
        public string UsaFaltaEnergiaAvLogin { get; set; }
        /// <summary>
        /// Colours are kept as raw strings, with no format enforced.
        /// </summary>
        public string CorContrasteAv { get; set; }
        public string CorPrimeiraAv { get; set; }
        public string CorSegunda1Av { get; set; }
        public string CorSegunda2Av { get; set; }
        public string CorTerceiraAv { get; set; }
        public string CorInformacaoAv { get; set; }
        public string CorTextoAv { get; set; }
        public string CorTexto2Av { get; set; }
        public string CorAvisoAv { get; set; }
        public string CorErroAv { get; set; }
        public string UrlLogotipoAv { get; set; }
        public string UsaDigitoUc { get; set; }
        public string UsaTrocaTitularidade { get; set; }
        public string UsaExtratoLeituraGdAv { get; set; }
    }
}
