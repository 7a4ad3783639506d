/*
 * Validates an Apple identity token and returns its claims. It reads the unverified "kid" header,
 * downloads the key set from AppleKeysUrl and rebuilds the RSA key whose kid matches. It then
 * checks the signature, issuer AppleIssuer, audience urlVerificadora and lifetime, allowing five
 * minutes of clock skew. If no key matches, it throws SecurityTokenException.
 */
using System;
using System.Net.Http;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;

public class AppleTokenValidator
{
    private const string AppleIssuer = "https://appleid.apple.com";
    private const string AppleKeysUrl = "https://appleid.apple.com/auth/keys";

    public static async Task<ClaimsPrincipal> ValidarTokenApple(string idToken, string urlVerificadora)
    {
        var handler = new JwtSecurityTokenHandler();
        // ReadJwtToken only parses the token without verifying it; a malformed token throws here,
        // before any network call.
        var jwt = handler.ReadJwtToken(idToken);
        var kid = jwt.Header.Kid;

        using var client = new HttpClient();
        // The key set is downloaded on every call through a new HttpClient, with no caching
        // between validations.
        var jsonChaves = await client.GetStringAsync(AppleKeysUrl);
        using var documento = JsonDocument.Parse(jsonChaves);
        var keys = documento.RootElement.GetProperty("keys").EnumerateArray();
        
        foreach (var key in keys)
        {
            // The first key with a matching kid decides the outcome: if ValidateToken fails, it
            // throws instead of trying other keys.
            if (key.GetProperty("kid").GetString() != kid)
                continue;
            
            var modulusBase64 = key.GetProperty("n").GetString();
            var exponentBase64 = key.GetProperty("e").GetString();

            var rsaParameters = new RSAParameters
            {
                Modulus = Base64UrlEncoder.DecodeBytes(modulusBase64),
                Exponent = Base64UrlEncoder.DecodeBytes(exponentBase64),
            };

            var rsa = new RSACryptoServiceProvider();
            rsa.ImportParameters(rsaParameters);
            var validationParams = new TokenValidationParameters
            {
                RequireExpirationTime = true,
                RequireSignedTokens = true,
                ValidateIssuerSigningKey = true,
                IssuerSigningKey = new RsaSecurityKey(rsa),
                ValidateIssuer = true,
                ValidIssuer = AppleIssuer,
                ValidateAudience = true,
                ValidAudience = urlVerificadora,
                ValidateLifetime = true,
                ClockSkew = TimeSpan.FromMinutes(5)
            };
            
            return handler.ValidateToken(idToken, validationParams, out _);
        }
        
        throw new SecurityTokenException("Chave pública da Apple não encontrada ou inválida.");
    }
}
