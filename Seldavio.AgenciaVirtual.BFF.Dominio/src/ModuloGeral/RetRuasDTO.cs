/*
 * Returns one street: municipality, neighbourhood and street codes, with type, name and CEP as
 * strings.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class RetRuasDTO
    {
        public int CodigoMunicipio { get; set; }
        public int CodigoBairro { get; set; }
        public int CodigoRua { get; set; }
        public string TipoRua { get; set; } 
        public string NomeRua { get; set; }
        public string CepRua { get; set; } 
    }
}
