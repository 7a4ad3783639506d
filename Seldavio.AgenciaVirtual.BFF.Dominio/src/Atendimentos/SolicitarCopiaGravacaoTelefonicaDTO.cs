/*
 * Request for a copy of a phone-call recording. It holds the same fields as
 * SolicitarOutrosServicosDTO plus DataHoraLigacao, the call's date and time, which reads as
 * DateTime.MinValue when unset.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class SolicitarCopiaGravacaoTelefonicaDTO
    {
        public int CodigoAtendimentoPai { get; set; }
        public long? CodigoUc { get; set; }
        public string Requerente { get; set; }
        public int CodigoMunicipio { get; set; }
        public int CodigoBairro { get; set; }
        public string Cep { get; set; }
        public string Endereco { get; set; }
        public string Email { get; set; }
        public string Fone { get; set; }
        public string Celular { get; set; }
        public string Descricao { get; set; }
        public DateTime DataHoraLigacao { get; set; }
    }
}
