/*
 * Form data for a disconnection request, with the meter photo as an ASP.NET Core IFormFile, so it
 * is bound from a multipart form post.
 */
using System;
using Microsoft.AspNetCore.Http;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.Desligamentos
{
    public class InserirDesligamentoDTO
    {
        public int CodigoAtendimentoPai { get; set; }
        public long CodigoUc { get; set; }
        public string Nome { get; set; }
        public string Email { get; set; }
        public string Celular { get; set; }
        public string Telefone { get; set; }
        public DateTime DataDesligamento { get; set; }
        /// <summary>
        /// A non-nullable int, so an omitted reading binds as 0. The contract-closure form keeps
        /// this reading nullable instead.
        /// </summary>
        public int LeituraAtualKwh { get; set; }
        public string Descricao { get; set; }
        public IFormFile FotoMedidor { get; set; }
    }
}
