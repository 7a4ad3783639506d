/*
 * Purpose of a verification token; IEmailHelper.MontaHtmlMensagem receives it as its
 * tipoVerificacao argument.
 */
using Seldavio.NetCore.Infra.Base;

namespace Seldavio.AgenciaVirtual.BFF.Dominio
{
    public enum EnumValidacaoToken
    {
        [Descricao("Verificado de e-mail")]
        VerificacaoEmail = 1,

        [Descricao("Redefinição de senha")]
        RedefinicaoSenha = 2,

        [Descricao("Alteração de e-mail")]
        AlteracaoEmail = 3
    }
}
