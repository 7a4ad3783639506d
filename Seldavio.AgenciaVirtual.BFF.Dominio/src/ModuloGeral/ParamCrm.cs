/*
 * Holds CRM settings as strings: one Usa switch per service, each wrapped in a region named for
 * that service, followed by a few ungrouped switches and then the AgenciaVirtual region with
 * colour values and login switches.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class ParamCrm
    {
        /// <summary>
        /// Every Usa property is a string, not a bool, so any check on it must compare text values.
        /// </summary>
        public string UsaInformarFaltaEnergia { get; set; }
        #region Ilumunacao
        public string UsaReparoIluminacaoPub { get; set; }
        #endregion
        #region Afericao
        public string UsaAfericaoMedidor { get; set; }
        #endregion
        #region SolicitudeFornecimento
        public string UsaSolfornec { get; set; }
        #endregion
        #region Denuncia
        public string UsaDenunciaIrreg { get; set; }
        #endregion
        #region Danos eletricos
        public string UsaDanosEletricos { get; set; }
        #endregion
        #region Desligamento
        public string UsaDesligamentoUnidade { get; set; }
        #endregion
        #region RemocaoPosteConsumidor
        public string UsaRemocaoPoste { get; set; }
        #endregion
        #region NivelDeTensao
        public string UsaNiveisTensao { get; set; }
        #endregion
        #region InformarAutoLeituraAV
        public string UsaInformarAutoleitura { get; set; }
        #endregion
        #region CopiaFatura
        public string UsaCopiaGravacao { get; set; }
        #endregion
        #region Encerramento
        public string UsaEncerramentoContratual { get; set; }
        #endregion
        
        /// <summary>
        /// UsaOutros, UsaOutrosAv and UsaSegundaViaRapida sit outside any region.
        /// </summary>
        public string UsaOutros { get; set; }
        public string UsaOutrosAv { get; set; }
        public string UsaSegundaViaRapida { get; set; }
        #region AgenciaVirtual
        /// <summary>
        /// The nine Cor properties hold colour settings as plain strings; nothing here checks their
        /// format.
        /// </summary>
        public string CorContrasteAv { get; set; }
        public string CorPrimeiraAv { get; set; }
        public string CorSegunda1Av { get; set; }
        public string CorSegunda2Av { get; set; }
        public string CorTerceiraAv { get; set; }
        public string CorInformacaoAv { get; set; }
        public string CorTextoAv { get; set; }
        public string CorAvisoAv { get; set; }
        public string CorErroAv { get; set; }
        /// <summary>
        /// These three switches share the AgenciaVirtual region with the colours and carry the
        /// AvLogin suffix, unlike the per-service switches above.
        /// </summary>
        public string UsaDesligamentoAvLogin { get; set; }
        public string UsaFaltaEnergiaAvLogin { get; set; }
        public string UsaDenunciaIrregularidadeAvLogin { get; set; }
        #endregion
    }
}
