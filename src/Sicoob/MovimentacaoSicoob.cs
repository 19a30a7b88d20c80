/*
 * Requests and retrieves movement files of a contract's registered collection portfolio over the
 * same certificate-based HTTPS setup. Each call loads the certificate from path, limits the
 * handler to TLS 1.2, and puts the bearer token, Accept and client_id headers on a client that
 * lives only for that call. The first method POSTs a request for a date range and movement type,
 * and the second checks a request's state by its codigoSolicitacao. The third fetches a file by
 * that code plus idArquivo. Nothing here links the three calls, so the caller carries those values
 * from one response to the next. Every method returns the raw response body, or an error string
 * starting with "1 - Erro".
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
    public class MovimentacaoSicoob
    {
        /// <summary>
        /// Sends the contract number, the movement type taken from CODIGOSITUACAO, and the range
        /// from DATAINICIO to DATAFIM as a JSON POST. The response body comes back unparsed.
        /// </summary>
        public string SolicitarMovimentacaoCarteiraCobrancaRegistradaBeneficiarioInformado(string token, string clientId, string path, string certificadoSenha,
           string url, int numeroContrato, entidadeRetornoSicoob entidadeRetornoSicoob)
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

                    // Both dates are padded to yyyy-MM-dd, so 1 February 2024 becomes "2024-02-01"
                    // and 15 November 2024 stays "2024-11-15". Times of day are dropped, and the
                    // order of the two dates is not checked here.
                    string diaInicial = entidadeRetornoSicoob.DATAINICIO.Day > 9 ? entidadeRetornoSicoob.DATAINICIO.Day.ToString() : $"0{entidadeRetornoSicoob.DATAINICIO.Day}";
                    string mesInicial = entidadeRetornoSicoob.DATAINICIO.Month > 9 ? entidadeRetornoSicoob.DATAINICIO.Month.ToString() : $"0{entidadeRetornoSicoob.DATAINICIO.Month}";
                    string anoInicial = entidadeRetornoSicoob.DATAINICIO.Year.ToString();

                    string diaFinal = entidadeRetornoSicoob.DATAFIM.Day > 9 ? entidadeRetornoSicoob.DATAFIM.Day.ToString() : $"0{entidadeRetornoSicoob.DATAFIM.Day}";
                    string mesFinal = entidadeRetornoSicoob.DATAFIM.Month > 9 ? entidadeRetornoSicoob.DATAFIM.Month.ToString() : $"0{entidadeRetornoSicoob.DATAFIM.Month}";
                    string anoFinal = entidadeRetornoSicoob.DATAFIM.Year.ToString();
                    SolicitarMovimentacaoCarteiraCobrancaRegistradaBeneficiarioInformado objParam = new SolicitarMovimentacaoCarteiraCobrancaRegistradaBeneficiarioInformado();
                    objParam.numeroCliente = numeroContrato;
                    objParam.tipoMovimento = entidadeRetornoSicoob.CODIGOSITUACAO;
                    objParam.dataInicial = anoInicial + "-" + mesInicial + "-" + diaInicial;
                    objParam.dataFinal = anoFinal + "-" + mesFinal + "-" + diaFinal;

                    string objParamSerializado = JsonConvert.SerializeObject(objParam) ?? "";

                    var content = new StringContent(objParamSerializado, Encoding.UTF8, "application/json");
                    HttpResponseMessage response = client.PostAsync(url, content).Result;
                    // Non-success statuses do not throw, so an API error arrives here as its JSON
                    // body, not as the "1 - Erro" string.
                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception e)
            {
                result = "1 - Erro ao na API - Solicitar a movimentação da carteira de cobrança registrada para beneficiário informado!!! " + e.Message;
            }
            return result;
        }

        /// <summary>
        /// Asks for the state of an earlier movement request, identified by codigoSolicitacao, and
        /// returns the body as text.
        /// </summary>
        public string ConsultarSituacaoSolicitacaoMovimentacao(string token, string clientId, string path, string certificadoSenha,
           string url, int numeroContrato, int codigoSolicitacao)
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

                    // The query is appended with "?", so url must arrive without one. The values
                    // are ints and need no escaping.
                    url += $"?numeroCliente={numeroContrato}&codigoSolicitacao={codigoSolicitacao}";

                    HttpResponseMessage response = client.GetAsync(url).Result;

                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception e)
            {
                result = "1 - Erro ao na API - Consultar a situação da solicitação da movimentação!!! " + e.Message;
            }
            return result;
        }

        /// <summary>
        /// Fetches one file of a movement request. The content is read with ReadAsStringAsync, so
        /// the file reaches the caller as text to be parsed there.
        /// </summary>
        public string DownloadArquivoMovimentacao(string token, string clientId, string path, string certificadoSenha,
           string url, int numeroContrato, int codigoSolicitacao, int idArquivo)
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

                    // Adds the file id to the same two parameters that
                    // ConsultarSituacaoSolicitacaoMovimentacao sends.
                    url += $"?numeroCliente={numeroContrato}&codigoSolicitacao={codigoSolicitacao}&idArquivo={idArquivo}";

                    HttpResponseMessage response = client.GetAsync(url).Result;

                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception e)
            {
                result = "1 - Erro ao na API - Download do(s) arquivo(s) de movimentação!!! " + e.Message;
            }
            return result;
        }
    }
}
