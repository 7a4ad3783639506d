/*
 * Plain data carrier with a service code, a long CodigoUc, a Fone, and two address sets: one with
 * plain names and one whose property names end in Ant.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class GerarCrmTrocaLeDTO
    {
        public int CodigoAtendimento { get; set; }
        public long CodigoUc { get; set; }
        public string Fone { get; set; }
        public string Uf { get; set; }
        public string Municipio { get; set; }
        public string Cep { get; set; }
        public string Bairro { get; set; }
        public string Complemento { get; set; }
        public string Endereco { get; set; }
        public string UfAnt { get; set; }
        /// <summary>
        /// This is the only Ant field whose stem differs from the plain set, where Municipio stands
        /// in its place, so name-based mapping won't pair the two.
        /// </summary>
        public string CidadeAnt { get; set; }
        public string CepAnt { get; set; }
        public string BairroAnt { get; set; }
        public string ComplementoAnt { get; set; }
        public string EnderecoAnt { get; set; }
    }
}
