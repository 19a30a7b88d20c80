/*
 * Wraps four calls to a REST boleto API: issuing a boleto, listing boletos, looking one up by its
 * collection title number, and requesting a write-off. Each method builds its own RestClient from
 * the base URL it is given, sends the bearer token in the Authorization header and the
 * gw-dev-app-key in the query string, and keeps no state between calls. Each returns the raw
 * response body as a string, or, on any exception, a text starting with "1 - " followed by the
 * exception message. Callers must therefore tell JSON from that error text.
 */
using dalmera.Bancos.BancoDoBrasil.Entidade;
using dalmera.ENTIDADE;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Net.Http;

namespace dalmera.Bancos.BancoDoBrasil
{
	/// <summary>
	/// Stateless: every value a request needs arrives as a method argument, so one instance can
	/// serve any number of calls.
	/// </summary>
	public class BoletoBancoDoBrasil
	{

        /// <summary>
        /// REQUISITA A EMISSAO DE UM NOVO BOLETO
        /// </summary>
        /// <param name="url"></param>
        /// <param name="token"></param>
        /// <param name="gwDevAppKey"></param>
        /// <param name="numeroConvenio"></param>
        /// <param name="numeroCarteira"></param>
        /// <param name="numeroVariacaoCarteira"></param>
        /// <param name="codigoModalidade"></param>
        /// <param name="codigoAceite"></param>
        /// <param name="codigoTipoTitulo"></param>
        /// <param name="indicadorPermissaoRecebimentoParcial"></param>
        /// <param name="numeroTituloBeneficiario"></param>
        /// <param name="numeroTituloCliente"></param>
        /// <param name="indicadorPix"></param>
        /// <param name="entidadeBoletoHibrido"></param>
        /// <returns></returns>
        public string IncluirBoleto(string url, string token, string gwDevAppKey, int numeroConvenio, int numeroCarteira, int numeroVariacaoCarteira, int codigoModalidade, string codigoAceite, int codigoTipoTitulo, string indicadorPermissaoRecebimentoParcial, string numeroTituloBeneficiario, string numeroTituloCliente, string indicadorPix, entidadeBoletoHibrido entidadeBoletoHibrido)
        {
            // Ends up holding either the response body or the error text built in the catch.
            String retorno = String.Empty;

            try
            {
                var client = new RestClient(url);
                // The path and the app key are appended to the base URL passed in, so url must not
                // already carry a query string for this one.
                var request = new RestRequest("/boletos?gw-dev-app-key=" + gwDevAppKey, Method.Post);
                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("Authorization", "Bearer " + token);

                // Pads day and month to two digits by hand, so 5 March 2024 becomes "05.03.2024".
                // The issue date uses the local clock, read once at call time.
                var agora = DateTime.Now;
                var dia = agora.Day > 9 ? agora.Day.ToString() : string.Format("0{0}", agora.Day);
                var mes = agora.Month > 9 ? agora.Month.ToString() : string.Format("0{0}", agora.Month);
                var ano = agora.Year.ToString();

                // The due date gets the same padding, so a DATAVENCIMENTO of 9 December 2024
                // becomes "09.12.2024".
                var diaV = entidadeBoletoHibrido.DATAVENCIMENTO.Day > 9 ? entidadeBoletoHibrido.DATAVENCIMENTO.Day.ToString() : string.Format("0{0}", entidadeBoletoHibrido.DATAVENCIMENTO.Day);
                var mesV = entidadeBoletoHibrido.DATAVENCIMENTO.Month > 9 ? entidadeBoletoHibrido.DATAVENCIMENTO.Month.ToString() : string.Format("0{0}", entidadeBoletoHibrido.DATAVENCIMENTO.Month);
                var anoV = entidadeBoletoHibrido.DATAVENCIMENTO.Year.ToString();

                IncluirBoletos data = new IncluirBoletos();
                data.numeroConvenio = numeroConvenio;
                data.numeroCarteira = numeroCarteira;
                data.numeroVariacaoCarteira = numeroVariacaoCarteira;
                data.codigoModalidade = codigoModalidade;
                data.dataEmissao = dia + "." + mes + "." + ano;
                data.dataVencimento = diaV + "." + mesV + "." + anoV;
                // VALOR goes through double, which keeps the cents of large amounts; a value Convert
                // cannot parse throws and ends in the catch.
                data.valorOriginal = Convert.ToDouble(entidadeBoletoHibrido.VALOR);
                data.codigoAceite = codigoAceite;
                data.codigoTipoTitulo = codigoTipoTitulo;
                data.indicadorPermissaoRecebimentoParcial = indicadorPermissaoRecebimentoParcial;
                data.numeroTituloBeneficiario = numeroTituloBeneficiario;
                data.numeroTituloCliente = numeroTituloCliente;
                // The CPFCNPJ digits are kept by removing '.', '-' and '/'. More than 11 digits
                // gives tipoInscricao 2, otherwise 1: "12.345.678/0001-90" gives 14 digits and 2,
                // while "123.456.789-09" gives 11 digits and 1. CEP loses its hyphen and becomes
                // an int, so "01310-100" is sent as 1310100. A null field or leftover non-digits
                // throw and end in the catch.
                data.pagador = new IBPagador { tipoInscricao = entidadeBoletoHibrido.CPFCNPJ.Replace(".", "").Replace("-", "").Replace("/", "").Length > 11 ? 2 : 1, numeroInscricao = Convert.ToInt64(entidadeBoletoHibrido.CPFCNPJ.Replace(".", "").Replace("-", "").Replace("/", "")), nome = entidadeBoletoHibrido.NOME, endereco = entidadeBoletoHibrido.ENDERECO, cep = Convert.ToInt32(entidadeBoletoHibrido.CEP.Replace("-", "")), cidade = entidadeBoletoHibrido.CIDADE, bairro = entidadeBoletoHibrido.BAIRRO, uf = entidadeBoletoHibrido.UF };
                data.indicadorPix = indicadorPix;

                // Newtonsoft uses the member names as written, which are the JSON keys the API
                // receives.
                var json = JsonConvert.SerializeObject(data);

                // The serialized text is sent as the raw request body.
                request.AddParameter("application/json", json, ParameterType.RequestBody);

                // The status code is not checked, so an error body from the API is returned just
                // like a success body.
                RestResponse response = client.Execute(request);
                retorno = response.Content;
            }
            catch (Exception ex)
            {
                // The same message prefix is used for every exception, whatever its cause, so the
                // appended ex.Message is the only detail a caller gets.
                retorno = "1 - Erro ao anexar certificado!!! " + ex.Message;
            }

            return retorno;
        }

        /// <summary>
        /// CONSULTA BOLETOS
        /// </summary>
        /// <param name="url"></param>
        /// <param name="token"></param>
        /// <param name="gwDevAppKey"></param>
        /// <param name="indicadorSituacao"></param>
        /// <param name="agenciaBeneficiario"></param>
        /// <param name="contaBeneficiario"></param>
        /// <returns></returns>
        public string ListarBoletos(string url, string token, string gwDevAppKey, string indicadorSituacao, int agenciaBeneficiario, int contaBeneficiario)
        {
            String retorno = String.Empty;

            try
            {
                var client = new RestClient(url);
                // The four values are placed into the query string exactly as passed, with no
                // encoding.
                var request = new RestRequest(string.Format("/boletos?gw-dev-app-key={0}&indicadorSituacao={1}&agenciaBeneficiario={2}&contaBeneficiario={3}", gwDevAppKey, indicadorSituacao, agenciaBeneficiario, contaBeneficiario), Method.Get);
                request.AddHeader("Authorization", "Bearer " + token);
                RestResponse response = client.Execute(request);
                retorno = response.Content;
            }
            catch (Exception ex)
            {
                retorno = "1 - Erro ao anexar certificado!!! " + ex.Message;
            }

            return retorno;
        }

        /// <summary>
        /// CONSULTA BOLETO POR TITULO DE COBRANÇA
        /// </summary>
        /// <param name="url"></param>
        /// <param name="token"></param>
        /// <param name="numeroTituloCobranca"></param>
        /// <param name="gwDevAppKey"></param>
        /// <param name="numeroConvenio"></param>
        /// <returns></returns>
        public string ListarBoletoPorTituloDeCobranca(string url, string token, string numeroTituloCobranca, string gwDevAppKey, int numeroConvenio)
        {
            String retorno = String.Empty;

            try
            {
                var client = new RestClient(url);
                // The title number becomes a path segment, and the convênio goes in the query.
                var request = new RestRequest(string.Format("/boletos/{0}?gw-dev-app-key={1}&numeroConvenio={2}", numeroTituloCobranca, gwDevAppKey, numeroConvenio), Method.Get);
                request.AddHeader("Authorization", "Bearer " + token);
                RestResponse response = client.Execute(request);
                retorno = response.Content;
            }
            catch (Exception ex)
            {
                retorno = "1 - Erro ao anexar certificado!!! " + ex.Message;
            }

            return retorno;
        }

        /// <summary>
        /// SOLICITAR A BAIXA DE UM TÍTULO
        /// </summary>
        /// <param name="url"></param>
        /// <param name="token"></param>
        /// <param name="gwDevAppKey"></param>
        /// <param name="numeroTituloCliente"></param>
        /// <param name="numeroConvenio"></param>
        /// <returns></returns>
        public string BaixarBoleto(string url, string token, string gwDevAppKey, string numeroTituloCliente, int numeroConvenio)
        {
            String retorno = String.Empty;

            try
            {
                var client = new RestClient(url);
                // The write-off is a POST to /boletos/{numeroTituloCliente}/baixar, identified by
                // the title number in the path.
                var request = new RestRequest("/boletos/" + numeroTituloCliente + "/baixar?gw-dev-app-key=" + gwDevAppKey, Method.Post);
                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("Authorization", "Bearer " + token);

                // The body carries only the convênio and serializes as {"numeroConvenio":N}.
                BaixarBoletos data = new BaixarBoletos();
                data.numeroConvenio = numeroConvenio;

                var json = JsonConvert.SerializeObject(data);

                request.AddParameter("application/json", json, ParameterType.RequestBody);

                RestResponse response = client.Execute(request);
                retorno = response.Content;
            }
            catch (Exception ex)
            {
                retorno = "1 - Erro ao anexar certificado!!! " + ex.Message;
            }

            return retorno;
        }
    }
}
