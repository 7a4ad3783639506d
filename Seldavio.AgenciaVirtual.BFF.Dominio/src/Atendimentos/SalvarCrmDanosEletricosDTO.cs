/*
 * Save input for an electrical-damage claim. Its equipment items are DanosEletricosEquiptoDTO, not
 * SalvarCrmDanosEletricosEquiptosDTO, and the list starts out null.
 */
using System;
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class SalvarCrmDanosEletricosDTO
    {
        public int CodigoAtendimento { get; set; }
        public long CodigoUc { get; set; }
        public string Requerente { get; set; }
        public DateTime DataOcorrencia { get; set; }
        public string Fone { get; set; }
        public string Descricao { get; set; }
        public List<DanosEletricosEquiptoDTO> ListaDanosEletricosEquiptoDto { get; set; }
    }
}
