/*
 * Id is a string here rather than a number, paired with a description.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.Nacionalidades
{
    public class RetNacionalidades
    {
        public string Id { get; set; } 
        public string Descricao { get; set; }  
    }
}
