/*
 * Electrical-damage claim for a consumer unit: who filed it, when the damage occurred, its
 * description, inspection type and status, and the list of affected equipment.
 */
using System;
using System.Collections.Generic;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CrmDanosEletricos
    {
        public int Id { get; set; }
        public string UsuarioAnalise { get; set; }
        public string Fone { get; set; }
        public EnumStatusAtendWeb Status { get; set; }
        public DateTime DataHora { get; set; }
        public int? CodigoAtendimento { get; set; }
        public string Descricao { get; set; }
        public DateTime DataOcorrencia { get; set; }
        public string Requerente { get; set; }
        public long CodigoUc { get; set; }
        public int? CodigoAtendWeb { get; set; }
        public int? CodigoLogin { get; set; }
        public EnumTipoInspecaoCrmDanosEletricos TipoInspecao { get; set; }
        /// <summary>
        /// Not initialized, so it stays null until a list is assigned, and code that reads it must
        /// allow for that.
        /// </summary>
        public List<CrmDanosEletricosEquiptos> CrmDanosEletricosEquiptos { get; set; }
        public string Inscricao { get; set; }
    }
}
