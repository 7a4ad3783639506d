namespace Seldavio.E2.Com.Aplicacao
{
	/// <summary>
	/// One e-mail recipient, with address and display name.
	/// </summary>
	public class GerarEmailSeldavioDestinatarioDto
	{
		public GerarEmailSeldavioDestinatarioDto(string emailDestinatario, string nomeDestinatario)
		{
			EmailDestinatario = emailDestinatario;
			NomeDestinatario = nomeDestinatario;
		}

		/// <summary>
        /// E-mail do destinatário.
        /// </summary>
        public string EmailDestinatario { get; set; }

		/// <summary>
		/// Nome do destinatario.
		/// </summary>
		public string NomeDestinatario { get; set; }
	}
}
