/*
 * Record of a second-copy request for a consumer unit and a reference month (AnoMes), with status,
 * timestamp, analyst and an optional linked CodigoAtendimento.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class Crm2Via
    {
        public int Id { get; set; }
        public string UsuarioAnalise { get; set; }
        public string Fone { get; set; }
        public EnumStatusAtendWeb Status { get; set; }
        public DateTime DataHora { get; set; }
        public int? CodigoAtendimento { get; set; }
        public DateTime AnoMes { get; set; }
        public long CodigoUc { get; set; }
    }
}
