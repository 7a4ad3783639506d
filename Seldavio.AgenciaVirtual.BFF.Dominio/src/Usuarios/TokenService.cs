/*
 * Issues signed JWTs for web users and chatbot sessions and validates them, using a symmetric key
 * built from the ASCII bytes of the JwtSecret configuration value. Each method reads the secret on
 * its own, so issuing and checking share only the configuration, and a token passes validation
 * only while the same secret is configured. The two issuing methods fill a descriptor with string
 * claims and an expiry, let the handler create the token object, then serialize it.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;

namespace Seldavio.AgenciaVirtual.BFF.Dominio.Usuarios
{
    /// <summary>
    /// Issues and checks HMAC-SHA256 signed JWTs using the JwtSecret setting as the key.
    /// </summary>
    public class TokenService
    {
        /// <summary>
        /// Web user token, valid for one day, carrying id, name, e-mail, allowed units as a JSON
        /// array, protocol and origin.
        /// </summary>
        public static string GetToken(GerarTokenDTO dto, IConfiguration configuration)
        {
            var tokenHandler = new JwtSecurityTokenHandler();

            // A missing JwtSecret makes GetBytes receive null and throw before any token is built;
            // non-ASCII characters in the secret become '?' bytes.
            var chaveCriptografia = Encoding.ASCII.GetBytes(configuration.GetSection("JwtSecret").Value);

            // Claim values must be strings, so the unit list is stored as JSON text. The expiry is
            // one day from issue in UTC; a token issued at 10:00 UTC expires at 10:00 UTC the next
            // day.
            var tokenDescriptor = new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(new List<Claim>
                {
                    new Claim(ClaimTypes.NameIdentifier, dto.Id.ToString()),
                    new Claim(ClaimTypes.Name,dto.Nome),
                    new Claim(ClaimTypes.Email,dto.Email),
                    new Claim("ListaUc",JsonConvert.SerializeObject(dto.ListaUc)),
                    new Claim("Protocolo",dto.Protocolo.ToString()),
                    new Claim("Origem",dto.OrigemAtendimento.ToString()),
                }),
                Expires = DateTime.UtcNow.AddDays(1),
                SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(chaveCriptografia), SecurityAlgorithms.HmacSha256Signature)
            };

            var token = tokenHandler.CreateToken(tokenDescriptor);

            // WriteToken yields the compact header.payload.signature string that ValidateToken
            // later accepts.
            return tokenHandler.WriteToken(token);
        }

        /// <summary>
        /// Chatbot token with the same lifetime, whose unit list holds the one given unit.
        /// </summary>
        public static string GetTokenChatBot(GerarTokenChatBotDTO dto, IConfiguration configuration)
        {
            var tokenHandler = new JwtSecurityTokenHandler();

            var chaveCriptografia = Encoding.ASCII.GetBytes(configuration.GetSection("JwtSecret").Value);

            // The unit list is written by hand as a one-item JSON array, so unit 123 becomes
            // "[123]", the same bracketed shape the web token stores.
            var tokenDescriptor = new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(new List<Claim>
                {                 
                    new Claim("Protocolo",dto.Protocolo.ToString()),
                    new Claim("ProtocoloChatBot",dto.ProtocoloChatBot.ToString()),
                    new Claim("ListaUc","[" +dto.CodigoUc.ToString() +"]"),
                    new Claim("CodigoConsumidor", dto.CodigoConsumidor.ToString()),
                    new Claim("Inscricao", dto.Inscricao.ToString()),

                }),
                Expires = DateTime.UtcNow.AddDays(1),
                SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(chaveCriptografia), SecurityAlgorithms.HmacSha256Signature)
            };

            var token = tokenHandler.CreateToken(tokenDescriptor);

            return tokenHandler.WriteToken(token);
        }

        /// <summary>
        /// Checks only the signature and lifetime, not issuer or audience; any failure returns
        /// false instead of throwing.
        /// </summary>
        public static bool ValidateToken(string token, IConfiguration configuration)
        {
            var chaveCriptografia = Encoding.ASCII.GetBytes(configuration.GetSection("JwtSecret").Value);

            JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();

            // Lifetime checking is not set here, so the library default applies: expired tokens
            // fail, allowing the default five-minute clock skew.
            TokenValidationParameters tokenValidationParameters = new TokenValidationParameters
            {
                ValidateIssuerSigningKey = true,
                IssuerSigningKey = new SymmetricSecurityKey(chaveCriptografia),
                ValidateIssuer = false,
                ValidateAudience = false,
            };

            SecurityToken securityToken;

            try
            {
                tokenHandler.ValidateToken(token, tokenValidationParameters, out securityToken);
            }
            catch (Exception)
            {
                return false;
            }

            // On success the handler sets the out token; the null check guards the boolean result.
            return securityToken != null;
        }
    }
}
