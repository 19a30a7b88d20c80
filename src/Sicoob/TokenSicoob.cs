/*
 * Requests an OAuth client-credentials token over mutual TLS. It loads a client certificate from a
 * file with its password, attaches it to an HttpClientHandler limited to TLS 1.2, and posts client
 * id, grant type and a scope list chosen by typeScope as a form. The access_token from the JSON
 * reply is returned, or a fixed text plus the exception message if any step throws.
 */
using dalmera.Bancos.Sicoob.Entidade;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;


namespace dalmera.Bancos.Sicoob
{
    public class TokenSicoob
    {
        public string GerarToken(string url, string clientId, string path, string certificadoSenha, string trustedServerCertPath, string typeScope)
        {
            var accessToken = string.Empty;
            var scopes = string.Empty;

            try
            {
                // Only "boletoHibrido" and "pix" select scopes; any other value, including null,
                // sends an empty scope field.
                if (typeScope == "boletoHibrido")
                {
                    scopes = "boletos_inclusao boletos_consulta boletos_alteracao webhooks_alteracao webhooks_consulta webhooks_inclusao";
                }
                else if (typeScope == "pix")
                {
                    scopes = "cob.read cob.write cobv.write cobv.read lotecobv.write lotecobv.read pix.write pix.read webhook.read webhook.write payloadlocation.write payloadlocation.read";
                }

                // The file must carry the private key, or the certificate cannot authenticate the
                // client in the TLS handshake.
                X509Certificate2 certificado2 = new X509Certificate2(path, certificadoSenha);

                var handler = new HttpClientHandler() { ClientCertificateOptions = ClientCertificateOption.Manual, SslProtocols = SslProtocols.Tls12 };
                // Accepts the server only when standard chain and name checks report no errors, so
                // any certificate problem fails the request.
                handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
                handler.ClientCertificates.Add(certificado2);

                // The client and its handler are disposed after each call, so each token request
                // opens a new connection.
                using (var client = new HttpClient(handler))
                {
                    var content = new Dictionary<string, string>{ { "client_id", clientId }, { "grant_type", "client_credentials" }, { "scope", scopes } };

                    var req = new FormUrlEncodedContent(content);

                    // .Result blocks the calling thread and wraps failures in AggregateException,
                    // so the message in the catch is the wrapper's text.
                    var res = client.PostAsync(url, req).Result;

                    // The status code is not checked; an error body is parsed the same way, and
                    // one without access_token returns null.
                    var conteudo = res.Content.ReadAsStringAsync().Result;

                    var jsonObject = JsonConvert.DeserializeObject<Token>(conteudo);

                    accessToken = jsonObject.access_token;
                }

            }
            catch (Exception ex)
            {
                accessToken = "1 - Erro ao gerar o token!!! " + ex.Message;
            }

            return accessToken;
        }
    }

}
