/*
 * Exchanges an assertion for an access token. GerarToken posts a JWT-bearer grant to url and
 * returns access_token from the JSON reply. When anything throws, it returns an error string
 * starting with 1 - instead.
 */
using dalmera.Bancos.Bradesco.Entidade;
using Newtonsoft.Json;
using RestSharp;
using System;

namespace dalmera.Bancos.Bradesco
{
    public class TokenBradesco
    {
        public string GerarToken(string url, string assertion)
        {
            string retorno = string.Empty;
            try
            {
                var client = new RestClient(url);
                // The assertion is appended to the query string exactly as given.
                var request = new RestRequest("?grant_type=urn:ietf:params:oauth:grant-type:jwt-bearer" +
                                            "&assertion=" + assertion, Method.Get);
                request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
                RestResponse response = client.ExecutePost(request);
                // An empty body deserializes to null and the next line then throws into the catch;
                // a reply without access_token returns null.
                var token = JsonConvert.DeserializeObject<Token>(response.Content);
                retorno = token.access_token;
            }
            catch (Exception ex)
            {
                retorno = "1 - Erro ao anexar certificado!!! " + ex.Message;
            }

            return retorno;
        }
    } 
}
