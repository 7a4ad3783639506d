/*
 * Carries a voltage-level report for a unit, with the requester's contact fields, a note, a date
 * and time, and the communication form taken from an Infra enum.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class InformarNiveisDeTensaoDTO
    {
        public long CodigoUc { get; set; }
        public string Requerente { get; set; }
        public string Email { get; set; }
        public string Telefone { get; set; }
        public string Observacao { get; set; }
        public DateTime DataHora { get; set; }
        public Infra.EnumMedicaoTensaoFormaComunicacaoCons FormaComunicacaoCons { get; set; }
    }
}
