/*
 * Checks that domain setters accept only their allowed constant values. A permitted code is
 * stored. An unknown code throws an Exception whose message names the rejected value. Null is
 * rejected as well.
 */
using System;
using Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral;
using Xunit;

namespace Seldavio.AgenciaVirtual.BFF.Testes
{
    public class RegrasDominioTestes
    {
        [Fact]
        public void SetterAceitaSoValoresDasConstantes()
        {
            var uc = new Uc { LeituraSazonal = "C" };
            Assert.Equal("C", uc.LeituraSazonal);

            var erro = Assert.Throws<Exception>(() => uc.LeituraSazonal = "X");
            Assert.Equal("Não é possível utilizar X.", erro.Message);
            Assert.Throws<Exception>(() => new UcTrMicrogeracao { Processado = null });
        }
    }
}
