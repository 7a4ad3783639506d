/*
 * Static helpers that convert strings to and from UTF-8 Base64 and fetch the raw bytes behind a
 * URL.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Infra
{
    public static class AgenciaVirtualBffHelper
    {
        public static string Base64Encode(string data)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
        }

        public static string Base64Decode(string base64EncodedData)
        {
            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(base64EncodedData);
            }
            catch (Exception)
            {
                // Any decode failure, including null or malformed input, becomes a plain Exception
                // with this fixed message, and the original exception is dropped.
                throw new Exception("Token informado é inválido");
            }
            return Encoding.UTF8.GetString(bytes);
        }

        public static byte[] ConverteLinkPdfEmBytes(string linkPdf)
        {
            var webClient = new WebClient();
            // The Uri constructor throws on a relative or malformed link, and DownloadData blocks
            // until the whole response is held in memory.
            return webClient.DownloadData(new Uri(linkPdf));
        }
    }
}
