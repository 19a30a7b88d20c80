using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace dalmera.Bancos.Bradesco.Security
{
    /// <summary>
    /// Signs a request for the X-Brad-Signature header.
    /// </summary>
    public static class Signer
    {
        /// <summary>
        /// Signs body, token, nonce and timestamp, one a line, with the certificate's RSA private
        /// key (SHA-256, PKCS#1 v1.5) and returns the signature in Base64.
        /// </summary>
        public static string CreateXBradSignature(string token, string timestamp, string data, long jti, X509Certificate2 certificate)
        {
            var texto = data + "\n" + token + "\n" + jti + "\n" + timestamp;
            using (var rsa = certificate.GetRSAPrivateKey())
            {
                return Convert.ToBase64String(rsa.SignData(Encoding.UTF8.GetBytes(texto), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
            }
        }
    }
}
