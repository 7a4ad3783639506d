/*
 * Same fields as DadosDesligamentosProgramadosDTO, except that Id is named
 * CodigoSolicitacaoDeslig.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetVCrmSolicitacaoDesligDTO
    {
        public int CodigoSolicitacaoDeslig { get; set; }
        public DateTime DataFinal { get; set; }
        public DateTime DataInicio { get; set; }
        public string Observacao { get; set; }
        public long CodigoUc { get; set; }
        public string Cep { get; set; }
        public string Endereco { get; set; }
    }
}
