/*
 * InserirCrm2ViaDTO mirrors every Crm2Via property by name and type, while DadosInserirCrm2ViaDTO
 * carries only the Id of the record that was inserted.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class InserirCrm2ViaDTO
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

    public class DadosInserirCrm2ViaDTO
    {
        public int Id { get; set; }
    }
}
