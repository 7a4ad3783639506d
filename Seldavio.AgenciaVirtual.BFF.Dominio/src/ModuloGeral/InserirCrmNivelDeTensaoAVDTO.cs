/*
 * Carries one CRM entry keyed by CodigoAtendimento and CodigoUc, with phone, description,
 * occurrence time, an EnumMedicaoTensaoFormaComunicacaoCons value and Inscricao.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class InserirCrmNivelDeTensaoAVDTO
    {
        public int CodigoAtendimento { get; set; }
        public long CodigoUc { get; set; }
        public string Telefone { get; set; }
        public string Descricao { get; set; }
        public DateTime DataHoraOcorrencia { get; set; }
        public EnumMedicaoTensaoFormaComunicacaoCons FormaComunicacaoCons { get; set; }
        public string Inscricao { get; set; }
    }
}
