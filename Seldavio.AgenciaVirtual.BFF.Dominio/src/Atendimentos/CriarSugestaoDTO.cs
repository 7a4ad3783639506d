/*
 * Plain data carrier holding requester name, Email, Telefone, the Sugestao text and
 * CodigoAtendimentoPai; DataHora defaults to local time at construction.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CriarSugestaoDTO
    {
        public string NomeRequerente { get; set; }
        public string Email { get; set; }
        public string Telefone { get; set; }
        public string Sugestao { get; set; }
        public int CodigoAtendimentoPai { get; set; }
        public DateTime DataHora { get; set; } = DateTime.Now;
    }
}
