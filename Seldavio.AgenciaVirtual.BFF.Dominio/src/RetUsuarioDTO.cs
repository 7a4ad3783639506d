/*
 * Holds Nome, Email, TipoInscricao, Inscricao and DataNascimento: the same fields as
 * InserirUsuarioDTO without Senha.
 */
using System;
using static Seldavio.AgenciaVirtual.BFF.Dominio.Infra.EnumeradoresHelper;

namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class RetUsuarioDTO
    {
        public string Nome { get; set; }
        public string Email { get; set; }
        public EnumTipoInscricao TipoInscricao { get; set; }
        public string Inscricao { get; set; }
        public DateTime DataNascimento { get; set; }
    }
}
