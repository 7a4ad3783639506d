/*
 * Plain data holder for user fields: identifiers, name, login, email, admin and active flags, and
 * a last-change timestamp.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra.IntegracaoSeldavioGeral.View
{
    public class UsuarioView
    {
        public int Id { get; set; }
        public int CodigoUsuarioTenant { get; set; }
        public string Nome { get; set; }
        public string Login { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Nullable, unlike the other codes, so a user may carry no value here.
        /// </summary>
        public int? CodigoCliForEmp { get; set; }
        public DateTime DataHoraAlteracao { get; set; }
        public bool Adm { get; set; }
        public bool Ativo { get; set; }
    }
}
