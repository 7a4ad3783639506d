/*
 * Electrical-damage claim for a UC under a parent attendance: claimant name, phone, occurrence
 * date, description and the damaged items as a list of DanosEletricosEquiptoDTO.
 */
using System;
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class SalvarDanosEletricosDTO
    {

        public int CodigoAtendimentoPai { get; set; }

        public long CodigoUc { get; set; }

        public string Nome { get; set; }

        public DateTime DataOcorrencia { get; set; }

        public string Fone { get; set; }

        public string Descricao { get; set; }

        public List<DanosEletricosEquiptoDTO> ListaDanosEletricosEquiptoDto { get; set; }

    }
}
