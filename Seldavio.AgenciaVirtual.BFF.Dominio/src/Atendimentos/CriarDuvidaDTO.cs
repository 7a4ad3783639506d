/*
 * Plain data carrier holding requester name, Email, Telefone, the Duvida text and
 * CodigoAtendimentoPai; DataHora defaults to local time at construction.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CriarDuvidaDTO
    {
        public string NomeRequerente { get; set; }
        public string Email { get; set; }
        public string Telefone { get; set; }
        public string Duvida { get; set; }
        public int CodigoAtendimentoPai { get; set; }
        public DateTime DataHora { get; set; } = DateTime.Now;
    }
}
