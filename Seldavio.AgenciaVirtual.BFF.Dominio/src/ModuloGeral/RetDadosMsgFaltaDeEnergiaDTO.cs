/*
 * Holds the outage message body, title and display flag, all as strings.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
	public class RetDadosMsgFaltaDeEnergiaDTO
	{
		public string CorpoMsgFaltaEnergiaAv { get; set; }

		public string TituloMsgFaltaEnergiaAv { get; set; }
		
		public string ExibirMsgFaltaEnergiaAv { get; set; }
	}
}
