/*
 * Holds the fields for a new user: Nome, Email, TipoInscricao with Inscricao, DataNascimento and
 * Senha, all without defaults or validation.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class InserirUsuarioDTO
    {
        public string Nome { get; set; }
        public string Email { get; set; }
        public EnumTipoInscricao TipoInscricao { get; set; }
        public string Inscricao { get; set; }
        public DateTime DataNascimento { get; set; }
        public string Senha { get; set; }
    }
}
