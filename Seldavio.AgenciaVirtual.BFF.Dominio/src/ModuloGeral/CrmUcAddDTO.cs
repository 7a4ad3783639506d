/*
 * Four types around CrmUcAdd records. CrmUcAdd is built on the Identificador base and stores the
 * user Guid, Uc code, status, atendimento code, timestamp and analyst. AdicionarUcAdd carries the
 * requester's input with attachments, and CrmUcAddAnexosDTO is one attachment whose Foto holds raw
 * bytes. AdcionarCrmUcAddAnexosDTO attaches a list to a given atendimento and consumer.
 */
using System;
using System.Collections.Generic;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class CrmUcAdd : Identificador
    {
        /// <summary>
        /// This is a Guid, whereas UseUsuariosTokenRelatorio keeps CodigoUsuario as an int.
        /// </summary>
        public Guid CodigoUsuario { get; set; }

        public long CodigoUcAdd { get; set; }

        public string InscricaoUsuario { get; set; }

        public EnumStatusAtendWeb Status { get; set; }

        public int CodigoAtendimento { get; set; }

        public string Observacao { get; set; }

        public string InscricaoUcAdd { get; set; }

        public DateTime DataHora { get; set; }

        public string UsuarioAnalise { get; set; }

        public string NomeRequerente { get; set; }

        public string FoneCelular { get; set; }
    }

    public class AdicionarUcAdd
    {
        public long CodigoUcAdd { get; set; }

        public string Observacao { get; set; }

        public string InscricaoUcAdd { get; set; }

        public string NomeRequerente { get; set; }

        public string FoneCelular { get; set; }

        /// <summary>
        /// This list has no initializer, so it stays null unless set.
        /// </summary>
        public List<CrmUcAddAnexosDTO> ListaAnexos { get; set; }
    }

    public class CrmUcAddAnexosDTO
    {
        public string Titulo { get; set; }

        public string NomeArquivo { get; set; }

        public byte[] Foto { get; set; }
    }

    public class AdcionarCrmUcAddAnexosDTO
    {
        public int CodigoAtendimento { get; set; }

        public int CodigoConsumidor { get; set; }

        public List<CrmUcAddAnexosDTO> ListaAnexos { get; set; }
    }
}
