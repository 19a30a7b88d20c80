/*
 * Gets an OAuth client-credentials access token by posting client id, secret and an optional scope
 * as form fields. It returns only the token string, which BoletoCaixaEconomica expects as its
 * bearer token, or a fixed text plus the exception message on failure.
 */
using dalmera.Bancos.Caixa.Entidade;
using Newtonsoft.Json;
using RestSharp;
using System;

namespace dalmera.Bancos.Caixa
{
    public class TokenCaixaEconomica
    {
        public string GerarToken(string url, string clientId, string clientSecret, string scope)
        {
            string result = string.Empty;

            try
            {
                RestClient client = new RestClient(url);
                // The method set here does not matter: ExecutePost sends the request as POST, so
                // these parameters travel as a form body.
                RestRequest request = new RestRequest("", Method.Get);
                request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
                request.AddParameter("grant_type", "client_credentials");
                request.AddParameter("client_id", clientId);
                request.AddParameter("client_secret", clientSecret);

                if (!string.IsNullOrEmpty(scope))
                {
                    request.AddParameter("scope", scope);
                }


                RestResponse response = client.ExecutePost(request);

                var tokenAcesso = JsonConvert.DeserializeObject<Token>(response.Content);

                // A reply without access_token yields null rather than the error text.
                result = tokenAcesso.access_token;
            }
            catch (Exception ex)
            {
                result = "Erro Token Caixa Economica" + ex.Message;
            }

            return result;
        }
    }
}
