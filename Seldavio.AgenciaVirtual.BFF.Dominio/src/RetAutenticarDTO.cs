/*
 * Id is a Guid, and ListaUc holds Uc codes as int, while other types here use a long CodigoUc.
 */
using System;
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class RetAutenticarDTO
    {
        public Guid Id { get; set; }
        public string Nome { get; set; }
        public string Email { get; set; }

        public List<int> ListaUc { get; set; }
    }
}
