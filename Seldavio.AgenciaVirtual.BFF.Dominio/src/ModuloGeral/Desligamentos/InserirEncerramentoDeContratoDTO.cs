/*
 * Same shape as the disconnection form without the date, with the photo as an IFormFile.
 * LeituraAtualKwh is nullable here, so a missing reading stays null rather than becoming 0.
 */
using Microsoft.AspNetCore.Http;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral.Desligamentos
{
    public class InserirEncerramentoDeContratoDTO
    {
        public int CodigoAtendimentoPai { get; set; }
        public long CodigoUc { get; set; }
        public string Nome { get; set; }
        public string Email { get; set; }
        public string Celular { get; set; }
        public string Telefone { get; set; }
        public int? LeituraAtualKwh { get; set; }
        public string Descricao { get; set; }
        public IFormFile FotoMedidor { get; set; }
    }
}
