/*
 * Builds paged query parameters for Newtonsoft.Json serialisation: start, page (default 1), limit
 * (default 9999) and sort, plus fields, filters and includes, which are kept as lists but emitted
 * as JSON-array text through private getters.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.ModuloGeral
{
    public class QueryParamsAv
    {
        [JsonProperty("start")]
        public int Start { get; set; }

        [JsonIgnore]
        public List<string> Fields { get; set; } = new List<string>();

        [JsonProperty("fields")]
        private string _Fields => "[" + string.Join(',', Fields.Select(x => $"\"{x}\"")) + "]";

        [JsonIgnore]
        public List<QueryParamsFilter> Filters { get; set; } = new List<QueryParamsFilter>();

        [JsonProperty("filter")]
        private string _Filters => "[" + string.Join(',', Filters.Select(x => $"{JsonConvert.SerializeObject(x)}")) +
                                   "]";

        [JsonProperty("page")]
        public int Page { get; set; } = 1;

        [JsonProperty("limit")]
        public int Limit { get; set; } = 9999;

        [JsonProperty("sort")]
        public string Sort { get; set; }

        [JsonIgnore]
        public List<string> Includes { get; set; } = new List<string>();

        [JsonProperty("includes")]
        private string _Includes => "[" + string.Join(',', Includes.Select(x => $"\"{x}\"")) + "]";
    }
    
    public class QueryParamsFilter
    {
        [JsonProperty("property")]
        public string Property { get; set; }
        
        [JsonProperty("operator")]
        public string Operator { get; set; }
        
        [JsonProperty("value")]
        public object Value { get; set; }
        
        [JsonProperty("and")]
        public bool And { get; set; } = true;
    }
}
