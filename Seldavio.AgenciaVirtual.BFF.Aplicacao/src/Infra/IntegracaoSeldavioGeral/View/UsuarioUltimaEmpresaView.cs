/*
 * Plain data holder pairing an Id with a CodigoEmpresa and a CodigoFilial, all integers.
 */
namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra.IntegracaoSeldavioGeral.View
{
    public class UsuarioUltimaEmpresaView
    {
        public int Id { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
    }
}
