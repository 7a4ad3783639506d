/*
 * Plain record of a date range with a UC code and address text. Both dates hold DateTime.MinValue
 * until they are assigned.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class DadosDesligamentosProgramadosDTO
    {
        public int Id { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public string Observacao { get; set; }
        public long CodigoUc { get; set; }
        public string Cep { get; set; }
        public string Endereco { get; set; }
    }
}
