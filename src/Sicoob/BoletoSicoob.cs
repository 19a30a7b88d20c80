/*
 * Issues, cancels and looks up bank slips through an HTTPS API that requires a client certificate,
 * with one method per operation. Each method loads the certificate from the file at path with its
 * password and builds a handler that offers only TLS 1.2 and presents that certificate. It sends
 * the bearer token, Accept and client_id headers on a fresh HttpClient that is disposed when the
 * call ends. Requests are built from the slip entity plus contract, modality and account numbers,
 * and each call blocks on .Result. Any exception comes back as a string starting with "1 - Erro"
 * instead of being thrown, so callers must inspect the returned text.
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

namespace dalmera.Bancos.Sicoob
{
    public class BoletoSicoob
    {
        /// <summary>
        /// Builds the registration body from the entity and the passed codes and POSTs it to url.
        /// The response body is returned unparsed whatever the HTTP status, since PostAsync does
        /// not throw on error codes.
        /// </summary>
        public string IncluirBoleto(string token, string clientId, string path, string certificadoSenha,
            string url, int numeroContrato, int modalidade, int numeroContaCorrente, string especieDocumento, int tipoDesconto,
            int tipoMulta, int tipoJurosMora, int numeroParcela, int identificacaoEmissaoBoleto,
            int identificacaoDistribuicaoBoleto, entidadeBoletoHibrido entidadeBoletoHibrido)
        {

            string result = string.Empty;

            try
            {
                // A missing file or a wrong password throws here, and the caller gets the error
                // string.
                var cert = new X509Certificate2(path, certificadoSenha);

                // The callback accepts the server certificate only when the platform reports no
                // policy error. Manual means the certificate added below is the one presented.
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
                    // Zero-pads day and month so the date is yyyy-MM-dd; for example 5 March 2024
                    // gives "2024-03-05". The issue date is the local machine's current date, read once.
                    DateTime agora = DateTime.Now;
                    string dia = agora.Day > 9 ? agora.Day.ToString() : $"0{agora.Day}";
                    string mes = agora.Month > 9 ? agora.Month.ToString() : $"0{agora.Month}";
                    string ano = agora.Year.ToString();

                    // The due date is padded the same way; 9 January 2025 becomes "2025-01-09".
                    string diaVencimento = entidadeBoletoHibrido.DATAVENCIMENTO.Day > 9 ? entidadeBoletoHibrido.DATAVENCIMENTO.Day.ToString() : $"0{entidadeBoletoHibrido.DATAVENCIMENTO.Day}";
                    string mesVencimento = entidadeBoletoHibrido.DATAVENCIMENTO.Month > 9 ? entidadeBoletoHibrido.DATAVENCIMENTO.Month.ToString() : $"0{entidadeBoletoHibrido.DATAVENCIMENTO.Month}";
                    string anoVencimento = entidadeBoletoHibrido.DATAVENCIMENTO.Year.ToString();
                    IncluirBoletos objParam = new IncluirBoletos();
                    objParam.numeroCliente = numeroContrato;
                    objParam.codigoModalidade = modalidade;
                    objParam.numeroContaCorrente = numeroContaCorrente;
                    objParam.codigoEspecieDocumento = especieDocumento;
                    objParam.dataEmissao = ano + "-" + mes + "-" + dia;
                    // The invoice number is sent in text form as seuNumero.
                    objParam.seuNumero = Convert.ToString(entidadeBoletoHibrido.NUMNF);
                    objParam.identificacaoEmissaoBoleto = identificacaoEmissaoBoleto;
                    objParam.identificacaoDistribuicaoBoleto = identificacaoDistribuicaoBoleto;
                    objParam.valor = Convert.ToDouble(entidadeBoletoHibrido.VALOR);
                    objParam.dataVencimento = anoVencimento + "-" + mesVencimento + "-" + diaVencimento;
                    objParam.tipoDesconto = tipoDesconto;
                    objParam.tipoMulta = tipoMulta;
                    objParam.tipoJurosMora = tipoJurosMora;
                    objParam.numeroParcela = numeroParcela;
                    // Punctuation is stripped from the payer's document and postal code, so
                    // "123.456.789-09" goes out as "12345678909" and "01310-100" as "01310100". A
                    // null CPFCNPJ or CEP throws and ends as the error string.
                    objParam.pagador = new IBPagador
                    {
                        numeroCpfCnpj = entidadeBoletoHibrido.CPFCNPJ.Replace(".", "").Replace("-", "").Replace("/", ""),
                        nome = entidadeBoletoHibrido.NOME,
                        endereco = entidadeBoletoHibrido.ENDERECO,
                        bairro = entidadeBoletoHibrido.BAIRRO,
                        cidade = entidadeBoletoHibrido.CIDADE,
                        cep = entidadeBoletoHibrido.CEP.Replace("-", ""),
                        uf = entidadeBoletoHibrido.UF,
                    };
                    // These two values are fixed for every slip issued here and are not taken from
                    // the caller.
                    objParam.gerarPdf = false;
                    objParam.codigoCadastrarPIX = 1;
                    string objParamSerializado = JsonConvert.SerializeObject(objParam) ?? "";

                    var content = new StringContent(objParamSerializado, Encoding.UTF8, "application/json");
                    HttpResponseMessage response = client.PostAsync(url, content).Result;
                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception e)
            {
                result = "1 - Erro ao na API - Incluir boleto!!! " + e.Message;
            }
            return result;
        }

        /// <summary>
        /// Cancels a slip by putting the slip's number in place of ":nossoNumero" in url and
        /// POSTing the contract and modality. It returns the HTTP status name rather than the body.
        /// </summary>
        public string BaixarBoleto(string token, string clientId, string path, string certificadoSenha,
            string url, int numeroContrato, int modalidade, entidadeBoletoHibrido entidadeBoletoHibrido)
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
                    url = url.Replace(":nossoNumero", entidadeBoletoHibrido.NOSSONUMERO);

                    // Headers go on this request message rather than on the client as in
                    // IncluirBoleto; the server receives them the same way.
                    var request = new HttpRequestMessage(new HttpMethod("POST"), url);

                    request.Headers.Add("client_id", clientId);
                    request.Headers.Add("Authorization", $"Bearer {token}");
                    request.Headers.Add("Accept", "application/json");


                    BaixarBoletos objParam = new BaixarBoletos();
                    objParam.numeroCliente = numeroContrato;
                    objParam.codigoModalidade = modalidade;

                    string objParamSerializado = JsonConvert.SerializeObject(objParam) ?? "";

                    var content = new StringContent(objParamSerializado, Encoding.UTF8, "application/json");
                    request.Content = content;
                    HttpResponseMessage response = client.SendAsync(request).Result;

                    string b = response.Content.ReadAsStringAsync().Result;
                    // Convert.ToString on the HttpStatusCode enum gives its name; for example, 204
                    // becomes "NoContent". Callers therefore compare against names, not numbers.
                    result = Convert.ToString(response.StatusCode);
                }
            }
            catch (Exception e)
            {
                result = "1 - Erro ao na API - Baixar boleto!!! " + e.Message;
            }
            return result;
        }

        /// <summary>
        /// Looks up one slip with a GET whose filters travel in the query string, and returns the
        /// body as text.
        /// </summary>
        public string ConsultarBoleto(string token, string clientId, string path, string certificadoSenha,
            string url, int numeroContrato, int modalidade, entidadeBoletoHibrido entidadeBoletoHibrido)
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
                    // NOSSONUMERO is parsed to a long, which drops leading zeros, so "000123"
                    // becomes 123. A non-numeric value throws FormatException and yields the error
                    // string. The url passed in must carry no query string of its own.
                    url = $"{url}?numeroCliente={numeroContrato}&codigoModalidade={modalidade}&nossoNumero={Convert.ToInt64(entidadeBoletoHibrido.NOSSONUMERO)}";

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
                result = "1 - Erro ao na API - Consultar boleto!!! " + e.Message;
            }
            return result;
        }
    }
}
