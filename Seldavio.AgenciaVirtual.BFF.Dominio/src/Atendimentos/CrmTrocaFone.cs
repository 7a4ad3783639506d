/*
 * Record of a phone change that pairs each number with its previous value, Fone with FoneAnt and
 * FoneCelular with FoneCelularAnt, alongside status, analyst, time, CodigoUc and optional
 * attendance, web attendance and login codes.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CrmTrocaFone
    {
        public int Id { get; set; }
        public string UsuarioAnalise { get; set; }
        public EnumStatusAtendWeb Status { get; set; }
        public DateTime DataHora { get; set; }
        public int? CodigoAtendimento { get; set; }
        public string FoneCelularAnt { get; set; }
        public string FoneCelular { get; set; }
        public string Fone { get; set; }
        public string FoneAnt { get; set; }
        public long CodigoUc { get; set; }
        public int? CodigoAtendWeb { get; set; }
        public int? CodigoLogin { get; set; }
    }
}
