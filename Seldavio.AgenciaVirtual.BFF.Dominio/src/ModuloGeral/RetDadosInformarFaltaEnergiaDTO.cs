/*
 * Returns the outage message to show, as a display flag held in a string, a title and a body.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
	public class RetDadosInformarFaltaEnergiaDTO
	{
		public string ExibirMsgFaltaDeEnergia { get; set; }
		public string TituloMsgFaltaDeEnergia { get; set; }
		public string CorpoMsgFaltaDeEnergia { get; set; }
	}
}
