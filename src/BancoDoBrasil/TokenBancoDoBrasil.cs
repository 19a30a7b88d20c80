/*
 * Requests an OAuth client-credentials access token and returns only its access_token string. The
 * caller then passes it as the token argument of the BoletoBancoDoBrasil methods. On any failure
 * it returns the same "1 - ..." error text used there.
 */
using dalmera.Bancos.BancoDoBrasil.Entidade;
using Newtonsoft.Json;
using RestSharp;
using System;

namespace dalmera.Bancos.BancoDoBrasil
{
	public class TokenBancoDoBrasil
    {
        public string GerarToken(string url, string basic)
        {
            String retorno = string.Empty;

            try
            {
                var client = new RestClient(url);
                // The grant type and the space-separated scopes, already encoded as %20, are sent
                // in the query string and not in a form body.
                var request = new RestRequest("?grant_type=client_credentials&scope=cobrancas.boletos-requisicao%20cobrancas.boletos-info%20extrato-info", Method.Get);
                request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
                request.AddHeader("Authorization", "Basic " + basic);

                // ExecutePost sends the request as POST, whatever method the RestRequest was built
                // with.
                RestResponse response = client.ExecutePost(request);
                // A body that is not JSON throws and ends in the catch; JSON without access_token
                // leaves the returned token null.
                Token tokenData = JsonConvert.DeserializeObject<Token>(response.Content);
                retorno = tokenData.access_token;
            }
            catch (Exception ex)
            {
                retorno = "1 - Erro ao anexar certificado!!! " + ex.Message;
            }

            return retorno;
        }
    }
}
