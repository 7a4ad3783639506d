/*
 * A plain record of consumer data: Nome, TipoInscricao with its Inscricao string, DataNascimento,
 * Sexo, three phone fields, Email, EstadoCivil and Nacionalidade. DataNascimento is a non-nullable
 * DateTime, so an unset date reads as DateTime.MinValue.
 */
using System;

namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public class InformacoesConsumidorDTO
    {
        public string Nome { get; set; }
        public EnumTipoInscricao TipoInscricao { get; set; }
        public string Inscricao { get; set; }
        public DateTime DataNascimento { get; set; }
        public string Sexo { get; set; }
        public string Fone1 { get; set; }
        public string Fone2 { get; set; }
        public string FoneCelular { get; set; }
        public string Email { get; set; }
        public string EstadoCivil { get; set; }
        public string Nacionalidade { get; set; }
    }
}
