/*
 * Creates Pix charges, changes their status and lists them through an HTTPS API with a client
 * certificate. It uses the same per-call pattern as the other bank classes: certificate loaded
 * from path, TLS 1.2 handler, bearer token and client_id headers, blocking calls, and exceptions
 * returned as a "1 - Erro" string. IncluirPix derives a charge's lifetime in seconds from its due
 * date on Brasília time. BaixarPix PATCHes the status of a charge found by its TXID.
 * ConsultarPixPorData lists charges in a time window, filtered by status.
 */
using dalmera.Bancos.Sicoob.Entidade;
using dalmera.ENTIDADE;
using Newtonsoft.Json;
using System;
using System.Text;
using System.Net.Http;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Security.Authentication;
using System.Globalization;

namespace dalmera.Bancos.Sicoob
{
    public class PixSicoob
    {
        /// <summary>
        /// POSTs a charge built from the entity and returns the body unparsed. The charge holds the
        /// expiry in seconds, the payer, the amount with two decimals and the receiving key.
        /// </summary>
        public string IncluirPix(string token, string clientId, string path, string certificadoSenha,
            string url, entidadePix entidadePix)
        {

            string result = string.Empty;

            try
            {
                var cert = new X509Certificate2(path, certificadoSenha);

                var handler = new HttpClientHandler
                {
                    ClientCertificateOptions = ClientCertificateOption.Manual,
                    ServerCertificateCustomValidationCallback = (sender, serverCert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None,
                    SslProtocols = SslProtocols.Tls12,
                };

                handler.ClientCertificates.Add(cert);
                using (var client = new HttpClient(handler))
                {

                    client.DefaultRequestHeaders.Add("Authorization", $"Bearer {token}");
                    client.DefaultRequestHeaders.Add("Accept", "application/json");
                    client.DefaultRequestHeaders.Add("client_id", clientId);

                    // "E. South America Standard Time" is the Windows id for Brasília time. Where
                    // that id is unknown, FindSystemTimeZoneById throws and the method returns the
                    // error string.
                    TimeZoneInfo tzInfo = TimeZoneInfo.FindSystemTimeZoneById("E. South America Standard Time");

                    // Now is taken on the clock of that zone; the due date, a day of that zone, is
                    // reduced to midnight and moved forward one day, so the charge expires at the
                    // end of its due day.
                    DateTime hoje = TimeZoneInfo.ConvertTime(DateTime.Now, tzInfo);

                    // Passing the date through the current culture's short date string drops the
                    // time of day. For example, a charge due 10 May, with the clock there at 18:00
                    // on 10 May, gives dataPix 11 May 00:00 and an expiry of 6 h, which is 21600
                    // seconds. A due date already past gives a negative count.
                    DateTime vencimento = Convert.ToDateTime(entidadePix.DATAVENCIMENTO.ToShortDateString());
                    DateTime dataPix = vencimento.AddDays(1); // Adiciona um dia ao vencimento

                    // Calcula a diferença em segundos
                    int expiracao = (int)(dataPix - hoje).TotalSeconds;


                    IncluirPix objParam = new IncluirPix();
                    objParam.calendario = new IPCalendario
                    {
                        expiracao = expiracao,
                    };
                    // The length of CPFCNPJ picks the field: 11 characters fill cpf, 14 fill cnpj,
                    // and any other length leaves both null. No punctuation is removed here, so
                    // digits only are expected.
                    objParam.devedor = new IPDevedor
                    {
                        cpf = entidadePix.CPFCNPJ.Length == 11 ? entidadePix.CPFCNPJ : null,
                        cnpj = entidadePix.CPFCNPJ.Length == 14 ? entidadePix.CPFCNPJ : null,
                        nome = entidadePix.NOME,
                    };
                    // F2 with the invariant culture always writes a point and two decimals, so
                    // 150.5 is sent as "150.50" whatever the machine's locale.
                    objParam.valor = new IPValor
                    {
                        original = entidadePix.VALOR.ToString("F2", CultureInfo.InvariantCulture),
                    };
                    objParam.chave = entidadePix.CHAVEPIX;
                    string objParamSerializado = JsonConvert.SerializeObject(objParam) ?? "";

                    var content = new StringContent(objParamSerializado, Encoding.UTF8, "application/json");
                    HttpResponseMessage response = client.PostAsync(url, content).Result;
                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception e)
            {
                result = "1 - Erro ao na API - Incluir pix!!! " + e.Message;
            }
            return result;
        }

        /// <summary>
        /// PATCHes url/TXID with a body that holds only the given status. It returns the HTTP
        /// status name, such as "OK", instead of the body.
        /// </summary>
        public string BaixarPix(string token, string clientId, string path, string certificadoSenha,
            string url, string status, entidadePix entidadePix)
        {

            string result = string.Empty;

            try
            {
                var cert = new X509Certificate2(path, certificadoSenha);

                var handler = new HttpClientHandler
                {
                    ClientCertificateOptions = ClientCertificateOption.Manual,
                    ServerCertificateCustomValidationCallback = (sender, serverCert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None,
                    SslProtocols = SslProtocols.Tls12,
                };

                handler.ClientCertificates.Add(cert);
                using (var client = new HttpClient(handler))
                {
                    var request = new HttpRequestMessage(new HttpMethod("PATCH"), url + "/" + entidadePix.TXID);

                    request.Headers.Add("client_id", clientId);
                    request.Headers.Add("Authorization", $"Bearer {token}");
                    request.Headers.Add("Accept", "application/json");


                    BaixarPix objParam = new BaixarPix();
                    objParam.status = status;

                    string objParamSerializado = JsonConvert.SerializeObject(objParam) ?? "";

                    var content = new StringContent(objParamSerializado, Encoding.UTF8, "application/json");
                    request.Content = content;
                    HttpResponseMessage response = client.SendAsync(request).Result;

                    string b = response.Content.ReadAsStringAsync().Result;
                    result = Convert.ToString(response.StatusCode);
                }
            }
            catch (Exception e)
            {
                result = "1 - Erro ao na API - Baixar pix!!! " + e.Message;
            }
            return result;
        }

        /// <summary>
        /// Lists charges in the window from dataInicio to dataFim that have the given status, and
        /// returns the body as text.
        /// </summary>
        public string ConsultarPixPorData(string token, string clientId, string path, string certificadoSenha,
            string url, DateTime dataInicio, DateTime dataFim, string status)
        {

            string result = string.Empty;

            try
            {
                var cert = new X509Certificate2(path, certificadoSenha);

                var handler = new HttpClientHandler
                {
                    ClientCertificateOptions = ClientCertificateOption.Manual,
                    ServerCertificateCustomValidationCallback = (sender, serverCert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None,
                    SslProtocols = SslProtocols.Tls12,
                };

                handler.ClientCertificates.Add(cert);
                using (var client = new HttpClient(handler))
                {
                    // SpecifyKind only relabels the values as UTC without shifting them, so 1
                    // March 2024 00:00 is sent as "2024-03-01T00:00:00.000Z" whatever the local
                    // offset. EscapeDataString then percent-encodes the separators, so ':' becomes
                    // "%3A".
                    dataInicio = DateTime.SpecifyKind(dataInicio, DateTimeKind.Utc);
                    dataFim = DateTime.SpecifyKind(dataFim, DateTimeKind.Utc);
                    string diaInicial = Uri.EscapeDataString(dataInicio.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));
                    string diaFinal = Uri.EscapeDataString(dataFim.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));

                    // status is appended exactly as given, so it must already be URL-safe.
                    url = url + "?inicio=" + diaInicial + "&fim=" + diaFinal + "&status=" + status;

                    var request = new HttpRequestMessage(new HttpMethod("GET"), url);

                    request.Headers.Add("client_id", clientId);
                    request.Headers.Add("Authorization", $"Bearer {token}");
                    request.Headers.Add("Accept", "application/json");

                    HttpResponseMessage response = client.SendAsync(request).Result;

                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception e)
            {
                result = "1 - Erro ao na API - Consultar pix por data!!! " + e.Message;
            }
            return result;
        }
    }
}
