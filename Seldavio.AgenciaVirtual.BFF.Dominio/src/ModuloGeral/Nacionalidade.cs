/*
 * Pairs a nationality record, with a string Id and Descricao, with a lookup request holding a
 * string CodigoNacionalidade.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class Nacionalidade
    {
        public string Id { get; set; }
        public string Descricao { get; set; }
    }
    
    public class BuscarNacionalidadeDTO
    {
        public string CodigoNacionalidade { get; set; }
    }
}
