/*
 * Contract for lookups that return UsuarioView, FilialView, EmpresaView, UsuarioUltimaEmpresaView
 * and PermissaoGeralView. Each method takes an access token string along with its int codes. The
 * branch lookup needs both the company code and the branch code.
 */
using Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra.IntegracaoSeldavioGeral.View;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra.IntegracaoSeldavioGeral
{
    public interface ISeldavioGeralHelper
    {
        UsuarioView RecuperarUsuario(int codigoUsuario, string accessToken);

        FilialView RecuperarFilial(int codigoEmpresa, int codigoFilial, string accessToken);

        EmpresaView RecuperarEmpresa(int codigoEmpresa, string accessToken);

        UsuarioUltimaEmpresaView RecuperarUsuarioUltimaEmpresa(int codigoUsuario, string accessToken);

        PermissaoGeralView RecuperarPermissoes(int codigoUsuario, string accessToken);
    }
}
