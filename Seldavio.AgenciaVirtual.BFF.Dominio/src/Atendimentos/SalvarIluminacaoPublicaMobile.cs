/*
 * Public-lighting request that uses neighbourhood and region codes instead of municipality and
 * postal code. Unlike SalvarIluminacaoPublicaDTO, every code is nullable and there is no parent
 * attendance.
 */
namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class SalvarIluminacaoPublicaMobile
    {
        public string Email { get; set; }
        public string Descricao { get; set; }
        public string Endereco { get; set; }
        public string Celular { get; set; }
        public string Fone { get; set; }
        public string Requerente { get; set; }
        public int? CodigoBairro { get; set; }
        public int? CodigoRegiao { get; set; }
        public long? CodigoUc { get; set; }
    }
}
