/*
 * Carries a power outage report that has no unit code. It holds region and neighborhood codes,
 * postal code, street, number and complement, plus contact fields and a note.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
	public class InformarFaltaEnergiaSemUcDTO
	{
		public string Requerente { get; set; }
		public string Email { get; set; }
		public string Celular { get; set; }
		public string Telefone { get; set; }
		public int CodigoRegiao { get; set; }
		public int CodigoBairro { get; set; }
		public string Cep { get; set; }
		public string Endereco { get; set; }
		public string Numero { get; set; }
		public string Complemento { get; set; }
		public string Observacao { get; set; }
	}
}
