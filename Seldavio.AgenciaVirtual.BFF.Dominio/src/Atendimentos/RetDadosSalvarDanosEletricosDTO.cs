/*
 * Data returned for the electrical-damage request, holding only Nome.
 */
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Atendimentos
{
    public class RetDadosSalvarDanosEletricosDTO
    {
        public string Nome { get; set; }
    }
}
