/*
 * Carries request data: a web flag, TipoAtendWeb, an origin code, an optional parent code,
 * requester, e-mail, contact form and process code.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class IniciaProtocoloDTO
    {
        /// <summary>
        /// Starts as true on construction, so only an explicit false or null changes it.
        /// </summary>
        public bool? AtendimentoWeb { get; set; } = true;
        public string TipoAtendWeb { get; set; }
        public int OrigemAtendimentoAgencia { get; set; }
        public int? CodigoAtendimentoPai { get; set; }
        public string Requerente { get; set; }
        public string Email { get; set; }
        public EnumFormaContatoAtendimento? FormaContatoEscolhida { get; set; }
        public int? CodigoProcesso { get; set; }
    }
}
