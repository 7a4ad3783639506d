using System.Collections.Generic;

namespace Seldavio.E2.Com.Aplicacao
{
	/// <summary>
	/// Request sent to the messaging service to generate one e-mail.
	/// </summary>
	public class GerarEmailSeldavioDto
	{
		/// <summary>
		/// All lists start empty rather than null, so callers can add to them without checking.
		/// </summary>
		public GerarEmailSeldavioDto()
		{
			Para = new List<GerarEmailSeldavioDestinatarioDto>();
			AnexosByte = new List<GerarEmailSeldavioAnexoBytelDto>();
			AnexosArquivo = new List<GerarEmailSeldavioAnexoArquivoDto>();
			VariaveisTemplate = new List<GerarEmailSeldavioVariavelDto>();
		}
				
		/// <summary>
		/// Código da conta de e-mail do remetente do e-mail.
		/// </summary>
		public string CodigoContaEmailRemetente { get; set; }

		/// <summary>
		/// E-mail do remetente do e-mail.
		/// </summary>
		public string EmailRemetente { get; set; }

		/// <summary>
		/// Nome do remetente do e-mail.
		/// </summary>
		public string NomeRemetente { get; set; }

		/// <summary>
		/// Lista de destinatários.
		/// </summary>
		public List<GerarEmailSeldavioDestinatarioDto> Para { get; set; }

		/// <summary>
		/// Origem do processo.
		/// </summary>
		public EnumOrigemProcesso Origem { get; set; }

		/// <summary>
		/// Código da origem do processo.
		/// </summary>
		public int CodigoOrigem { get; set; }

		/// <summary>
		/// Assunto do e-mail.
		/// </summary>
		public string Assunto { get; set; }
				
		/// <summary>
		/// Corpo do e-mail que será gerado.
		/// </summary>
		public string Corpo { get; set; }

		/// <summary>
		/// Código do template da mensagem do e-mail.
		/// </summary>
		public string CodigoTemplateMensagemEmail { get; set; }

		/// <summary>
		/// Anexos que serão adicionados ao e-mail.
		/// </summary>
		public List<GerarEmailSeldavioAnexoBytelDto> AnexosByte { get; set; }
	
		/// <summary>
        /// Arquivos que serão adicionados ao e-mail.
        /// </summary>
        public List<GerarEmailSeldavioAnexoArquivoDto> AnexosArquivo { get; set; }

        /// <summary>
        /// Variáveis personalizadas do template.
        /// </summary>
        public List<GerarEmailSeldavioVariavelDto> VariaveisTemplate { get; set; }
	}
}
