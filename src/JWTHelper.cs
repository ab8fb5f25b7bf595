/*
 * Builds compact JSON Web Tokens signed with HMAC-SHA256. The fixed header and the serialized
 * payload are each Base64Url-encoded and joined with a dot. That text is signed with the secret
 * key, and the signature is appended as the third segment.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using System.Text;

namespace GarreMex.SysaviaClock
{
    internal class JWTHelper
    {
        public struct Header
        {
            public string alg { get; set; }
            public string typ { get; set; }
        }

        public static string MakeJwt(object payload, string secretKey)
        {
            // First we build the header
            var header = JsonConvert.SerializeObject(new Header()
            {
                alg = "HS256",
                typ = "JWT"
            });

            var json = JsonConvert.SerializeObject(payload);

            var encodedheader = Base64UrlEncode(header);
            var encodedPayload = Base64UrlEncode(json);
            // The signature covers the encoded segments, not the raw JSON, so both parts must be
            // encoded exactly as they appear in the token.
            var signature = GenerateSignature(encodedheader, encodedPayload, secretKey);
            var jwt = $"{encodedheader}.{encodedPayload}.{signature}";
            return jwt;
        }
        private static string GenerateSignature(string base64Header, string base64Payload, string secretKey)
        {
            // then hash the header
            var message = base64Header + "." + base64Payload;
            using HMACSHA256 sha = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey));
            // HMAC-SHA256 yields 32 bytes, which encode to 44 Base64 characters ending in one '='
            // pad, so the signature segment is 43 characters after trimming.
            var hashedMessage = sha.ComputeHash(Encoding.UTF8.GetBytes(message));
            return Base64UrlEncode(hashedMessage);
        }
        private static string Base64UrlEncode(string someString)
        {
            // Text is converted to UTF-8 bytes, the same encoding used for the key and for the
            // signed message.
            var bytes = Encoding.UTF8.GetBytes(someString);
            return Base64UrlEncode(bytes);
        }
        private static string Base64UrlEncode(byte[] bytes)
        {
            var base64String = Convert.ToBase64String(bytes);
            //Base64 is not URL safe so we replace some characters to make it safe.
            var base64UrlEncoded = base64String.TrimEnd('=').Replace('+', '-').Replace('/', '_');
            return base64UrlEncoded;
        }
    }
}
