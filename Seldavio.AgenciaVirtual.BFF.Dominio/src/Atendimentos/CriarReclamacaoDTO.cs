/*
 * Holds a complaint submission: the requester's name and contact strings, the complaint text, the
 * parent, CodigoUc and login codes, and a creation timestamp.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class CriarReclamacaoDTO
    {
        public string NomeRequerente { get; set; }
        public string Email { get; set; }
        public string Celular { get; set; }
        public string Telefone { get; set; }
        public string Reclamacao { get; set; }
        public int CodigoAtendimentoPai { get; set; }
        public long CodigoUc { get; set; }
        public string CodigoLogin { get; set; }
        /// <summary>
        /// Nullable, so a missing type stays null instead of reading as 0.
        /// </summary>
        public int? TipoReclamacao { get; set; }
        /// <summary>
        /// A public field rather than a property, set to local DateTime.Now when the object is
        /// built; it keeps that value unless something overwrites it.
        /// </summary>
        public DateTime DataHora = DateTime.Now;
    }
}
