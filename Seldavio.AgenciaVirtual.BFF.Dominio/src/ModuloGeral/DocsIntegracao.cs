/*
 * Configures one integration document: whether it is active and mandatory, its Etapa and its
 * classification. It also keeps a list of ConfigDocsIntBairros entries, each tying a CodigoRegiao
 * and CodigoBairro pair to an integration code. Ativo and Obrigatorio are strings guarded by
 * EnumSimNaoString in the same throw-on-unknown way as elsewhere. ObrigatoriedadeBairros uses the
 * EnumSimNao type directly, so the two yes/no styles are not interchangeable.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.AgenciaVirtual.BFF.Dominio.Infra;
using Seldavio.AgenciaVirtual.BFF.Infra;
using Seldavio.NetCore.Domain.Base.Entidades;
using Seldavio.NetCore.Infra.Base;
using static Seldavio.AgenciaVirtual.BFF.Dominio.Infra.EnumeradoresHelper;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class DocsIntegracao
    {
        /// <summary>
        /// Starts ConfigDocsIntBairros as an empty list, so callers can add to it or iterate it
        /// without a null check. The public setter can still replace it with null.
        /// </summary>
        public DocsIntegracao()
        {
            ConfigDocsIntBairros = new List<ConfigDocsIntBairros>();
        }
        private string _ativo;
        private string _obrigatorio;
        /// <summary>
        /// Typed as EnumSimNao, so it needs no setter guard, unlike the string-based Ativo and
        /// Obrigatorio.
        /// </summary>
        public EnumSimNao ObrigatoriedadeBairros { get; set; }
        /// <summary>
        /// Nullable, so a document can have no Etapa at all.
        /// </summary>
        public int? Etapa { get; set; }
        public string Ativo {
            get {
                return _ativo;
            }
            set {
                if (!typeof(EnumSimNaoString).RetornaListaValoresConstantes().Contains(value))
                {
                    throw new Exception(string.Format("Não é possível utilizar {0}.", value));
                }
                else
                {
                    _ativo = value;
                }
            }
        }
        public string Descricao { get; set; }
        public string Obrigatorio {
            get
            {
                return _obrigatorio;
            }
            set
            {
                if (!typeof(EnumSimNaoString).RetornaListaValoresConstantes().Contains(value))
                {
                    throw new Exception(string.Format("Não é possível utilizar {0}.", value));
                }
                else
                {
                    _obrigatorio = value;
                }
            }
        }
        public int CodigoClassDoc { get; set; }
        public EnumCodigoIntegracao CodigoCodIntegracao { get; set; }
        public ClassificacaoDoc ClassificacaoDoc { get; set; }
        public List<ConfigDocsIntBairros> ConfigDocsIntBairros { get; set; }
    }
    public class ConfigDocsIntBairros : Identificador
    {
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; }
        public EnumCodigoIntegracao CodigoCodIntegracao { get; set; }
        public Bairros Bairros { get; set; }
        public Regiao Regiao { get; set; }
    }

    public class ClassificacaoDoc : Identificador
    {
        public EnumTipoDocE2 TipoDocE2 { get; set; }
        public string Nome { get; set; }
    }
}
