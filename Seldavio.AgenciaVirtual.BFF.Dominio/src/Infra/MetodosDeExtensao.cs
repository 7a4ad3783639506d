using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Seldavio.AgenciaVirtual.BFF.Infra
{
    public static class MetodosDeExtensao
    {
        /// <summary>
        /// Values of the public constants declared by the type, such as the codes of an IEnumeradores class.
        /// </summary>
        public static List<string> RetornaListaValoresConstantes(this Type tipo)
        {
            return tipo.GetFields(BindingFlags.Public | BindingFlags.Static)
                       .Where(x => x.IsLiteral && !x.IsInitOnly)
                       .Select(x => x.GetRawConstantValue()?.ToString())
                       .ToList();
        }

        /// <summary>
        /// Street type, name and number as one address line, e.g. "RUA DAS FLORES, 10".
        /// </summary>
        public static string TrazEndereco(this string tipo, string nome, int numero)
        {
            return $"{tipo} {nome}".Trim() + ", " + numero;
        }

        /// <summary>
        /// Substring that stops at the end of the text instead of throwing; null stays null.
        /// </summary>
        public static string SubStr(this string texto, int inicio, int tamanho)
        {
            if (texto == null || inicio >= texto.Length)
                return texto == null ? null : string.Empty;

            return texto.Substring(inicio, Math.Min(tamanho, texto.Length - inicio));
        }

        /// <summary>
        /// Keeps only the digits; null stays null.
        /// </summary>
        public static string TiraNaoNumerico(this string texto)
        {
            return texto == null ? null : Regex.Replace(texto, "[^0-9]", "");
        }

        /// <summary>
        /// Trims every writable string property of the object and turns a null one into an empty string.
        /// </summary>
        public static void TratativaStringProperties(this object objeto)
        {
            foreach (var propriedade in objeto.GetType().GetProperties().Where(x => x.PropertyType == typeof(string) && x.CanRead && x.CanWrite))
            {
                propriedade.SetValue(objeto, ((string)propriedade.GetValue(objeto) ?? string.Empty).Trim());
            }
        }

        /// <summary>
        /// Turns every null writable string property of the object into a single space.
        /// </summary>
        public static void SubstituirStringsNulasPorEspaco(this object objeto)
        {
            foreach (var propriedade in objeto.GetType().GetProperties().Where(x => x.PropertyType == typeof(string) && x.CanRead && x.CanWrite))
            {
                propriedade.SetValue(objeto, (string)propriedade.GetValue(objeto) ?? " ");
            }
        }
    }

    public static class ExtensaoException
    {
        /// <summary>
        /// The message of the exception followed by the messages of its inner exceptions.
        /// </summary>
        public static string uTratar(this Exception ex)
        {
            var mensagem = ex.Message;
            for (var interna = ex.InnerException; interna != null; interna = interna.InnerException)
                mensagem += " " + interna.Message;

            return mensagem;
        }
    }
}
