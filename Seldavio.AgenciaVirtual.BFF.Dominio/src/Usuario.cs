using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    /// <summary>
    /// Portal user as the E2 Agência Virtual API keeps it; Senha holds the salted hash of the
    /// password, and the two flags are "S" or "N".
    /// </summary>
    public class Usuario : InserirUsuarioDTO
    {
        public Guid Id { get; set; }
        public string EmailVerificado { get; set; }
        public string AceitePoliticaPrivacidade { get; set; }
    }
}
