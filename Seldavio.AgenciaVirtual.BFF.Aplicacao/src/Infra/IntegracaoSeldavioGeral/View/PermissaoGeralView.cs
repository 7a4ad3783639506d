/*
 * Holds permission data: two lists of CodigoProcesso and Permissao pairs, a list of module
 * numbers, and an AcessoLiberado flag.
 */
using System.Collections.Generic;

namespace Seldavio.AgenciaVirtual.BFF.Aplicacao.Infra.IntegracaoSeldavioGeral.View
{
    public class PermissaoGeralView
    {
        /// <summary>
        /// Creates the three lists empty, so a new instance exposes no null list unless a setter
        /// later assigns null.
        /// </summary>
        public PermissaoGeralView()
        {
            PermissaoSistema = new List<PermissaoMemoriaView>();
            PermissaoSeldavio = new List<PermissaoMemoriaView>();
            PermissaoModulosSistema = new List<int>();
        }
        public List<PermissaoMemoriaView> PermissaoSistema { get; set; }
        public List<PermissaoMemoriaView> PermissaoSeldavio { get; set; }
        public List<int> PermissaoModulosSistema { get; set; }
        public bool AcessoLiberado { get; set; }
    }
    public class PermissaoMemoriaView
    {
        public string CodigoProcesso { get; set; }
        public int Permissao { get; set; }
    }
}
