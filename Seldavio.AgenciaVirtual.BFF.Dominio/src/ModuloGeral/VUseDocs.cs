/*
 * Document listing row with a title, a creation date, the file name and extension kept apart, and
 * an int Tipo code.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class VUseDocs
    {
        public int Id { get; set; }
        public string Titulo { get; set; }
        public DateTime DataCriacao { get; set; }
        public string NomeArquivo { get; set; }
        public string ExtensaoArquivo { get; set; }
        public int Tipo { get; set; }
    }
}
