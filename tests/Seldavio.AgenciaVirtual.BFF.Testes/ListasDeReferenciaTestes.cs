using System.Linq;
using Xunit;

namespace Seldavio.AgenciaVirtual.BFF.Testes
{
    [Collection(nameof(Ambiente))]
    public class ListasDeReferenciaTestes
    {
        private readonly Ambiente _ambiente;

        public ListasDeReferenciaTestes(Ambiente ambiente)
        {
            _ambiente = ambiente;
        }

        [Fact]
        public void ClassesDoBackOffice()
        {
            var classes = _ambiente.Resposta("Classe", "BuscarTodosClasse", null);

            Assert.Equal(new[] { "1:Residencial", "2:Comercial", "3:Industrial" }, classes.Select(x => $"{x["CodigoClasse"]}:{x["Nome"]}"));
        }
    }
}
