/*
 * Holds the DataNascimento, Inscricao and Email of a user, with no Uc fields.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class PerfilUsuarioSemUc
    {
        public DateTime DataNascimento { get; set; }
        public string Inscricao { get; set; }
        public string Email { get; set; }
    }
}
