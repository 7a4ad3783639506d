/*
 * Pairs an attachment name with its raw bytes, both set through the constructor.
 */
namespace Seldavio.E2.Com.Aplicacao
{
	public class GerarEmailSeldavioAnexoBytelDto
	{
		public GerarEmailSeldavioAnexoBytelDto(byte[] arquivo, string nome)
		{
			this.Bytes = arquivo;
			this.Nome = nome;
		}

		public string Nome { get; set; }

		public byte[] Bytes { get; set; }
	}
}
