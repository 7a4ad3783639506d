// Replacement of the maker's unpublished base library Seldavio.NetCore.Infra.Base: only the members that the project calls.
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Seldavio.NetCore.Infra.Base
{
    /// <summary>
    /// Display text of an enum option or constant.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DescricaoAttribute : System.ComponentModel.DescriptionAttribute
    {
        public DescricaoAttribute(string description) : base(description)
        {
        }
    }
}

namespace Seldavio.NetCore.Infra.Base.Integracao
{
    /// <summary>
    /// Envelope of every answer of the back-office APIs; the payload is in Content.
    /// </summary>
    public class UseHttpResponse<T>
    {
        public T Content { get; set; }
    }

    public class UseHttpResponse : UseHttpResponse<object>
    {
    }
}

namespace Seldavio.NetCore.Infra.Base.Http
{
    public class UseHttpBaseMessage : Integracao.UseHttpResponse
    {
    }
}

namespace Seldavio.NetCore.Infra.Base.Json
{
    /// <summary>
    /// Reads dates written as ISO 8601 or as dd/MM/yyyy [HH:mm:ss]; writes them as ISO 8601 without offset.
    /// </summary>
    public class UseDateTimeConversor : JsonConverter
    {
        private static readonly string[] Formatos = { "dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy HH:mm", "dd/MM/yyyy", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyy-MM-dd" };

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime) || objectType == typeof(DateTime?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Date)
                return (DateTime)reader.Value;

            var texto = reader.Value?.ToString();
            if (string.IsNullOrWhiteSpace(texto))
                return objectType == typeof(DateTime?) ? null : DateTime.MinValue;

            return DateTime.ParseExact(texto, Formatos, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
        }
    }
}
