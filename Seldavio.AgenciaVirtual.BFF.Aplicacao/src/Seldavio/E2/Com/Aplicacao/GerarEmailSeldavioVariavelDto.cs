namespace Seldavio.E2.Com.Aplicacao
{
	/// <summary>
	/// A named value substituted into a message template, with its type.
	/// </summary>
	public class GerarEmailSeldavioVariavelDto
	{
		/// <summary>
		/// Without an explicit type, the variable is marked as String.
		/// </summary>
		public GerarEmailSeldavioVariavelDto(string nome, object valor)
		{
			this.Nome = nome;
			this.Valor = valor;
            this.Tipo = EnumTipoVariavelTemplateDto.String;
			
		}
		public GerarEmailSeldavioVariavelDto(string nome, object valor, EnumTipoVariavelTemplateDto tipo)
		{
			this.Nome = nome;
			this.Valor = valor;
            this.Tipo = tipo;
		}


        /// <summary>
        /// Nome da variável.
        /// </summary>
        public string Nome { get; set; }

        /// <summary>
        /// Valor da variável.
        /// </summary>
        public object Valor { get; set; }

        /// <summary>
        /// Tipo da variável.
        /// </summary>
        public EnumTipoVariavelTemplateDto Tipo { get; set; }
	}
}
