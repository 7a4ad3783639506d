/*
 * Record of an address change: six address fields (Uf, Cidade, Cep, Bairro, Complemento,
 * Endereco), each mirrored by an Ant field holding the previous value, with status, analyst,
 * phone, time, CodigoUc and optional attendance, web attendance and login codes.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CrmTrocaLe
    {
        public int Id { get; set; }
        public string UsuarioAnalise { get; set; }
        public string Fone { get; set; }
        public EnumStatusAtendWeb Status { get; set; }
        public DateTime DataHora { get; set; }
        public int? CodigoAtendimento { get; set; }
        public string Uf { get; set; }
        public string Cidade { get; set; }
        public string Cep { get; set; }
        public string Bairro { get; set; }
        public string Complemento { get; set; }
        public string Endereco { get; set; }
        /// <summary>
        /// The Ant fields match the six above one for one; a new address field needs its own Ant
        /// counterpart to keep the pairs aligned.
        /// </summary>
        public string UfAnt { get; set; }
        public string CidadeAnt { get; set; }
        public string CepAnt { get; set; }
        public string BairroAnt { get; set; }
        public string ComplementoAnt { get; set; }
        public string EnderecoAnt { get; set; }
        public long CodigoUc { get; set; }
        public int? CodigoAtendWeb { get; set; }
        public int? CodigoLogin { get; set; }
    }
}
