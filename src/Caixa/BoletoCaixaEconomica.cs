/*
 * Sends boleto requests to a bank collection REST API through RestSharp: IncluirBoleto creates a
 * hybrid boleto from an entidadeBoletoHibrido, ListarBoletos fetches one boleto by its number and
 * BaixarBoleto posts a write-off for one. Each call builds its own RestClient on the given base
 * url, so nothing is shared between calls. Each call sends the same three headers, with a bearer
 * token the caller must already hold, such as one from TokenCaixaEconomica.GerarToken. Every
 * method returns the raw response body as a string, or a fixed text plus the exception message
 * when anything throws, so callers can only tell the two apart by that text.
 */
using dalmera.Bancos.Caixa.Entidade;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Security.Cryptography.X509Certificates;

using System.Net;
using System.Net.Http;
using System.Security.Authentication;
using dalmera.ENTIDADE;

namespace dalmera.Bancos.Caixa
{
    public class BoletoCaixaEconomica
    {
        #region [Gerar Boleto]
        /// <summary>
        /// Maps the entity into an IncluirBoletos graph, serializes it and posts it. A conversion
        /// failure below, such as a non-numeric CEP or document or a null field, throws before any
        /// request is sent and ends in the catch.
        /// </summary>
        public string IncluirBoleto(string url, string token, string apiKey, int idBeneficiario, string cpfCnpjBeneficiario, string numeroDocumento, entidadeBoletoHibrido entidadeBoletoHibrido)
        {
            string result = string.Empty;

            try
            {
                RestClient client = new RestClient(url);
                RestRequest request = new RestRequest(string.Format("/cobranca-bancaria/v4/beneficiarios/{0}/boletos", idBeneficiario), Method.Post);
                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("Authorization", "Bearer " + token);
                request.AddHeader("apikey", apiKey);

                // Zero-pads to two digits, e.g. day 5 gives "05"; the date is read from the local
                // clock once, so a call around midnight cannot mix days.
                var agora = System.DateTime.Now;
                var diaEmissao = agora.Day > 9 ? agora.Day.ToString() : string.Format("0{0}", agora.Day);
                var mesEmissao = agora.Month > 9 ? agora.Month.ToString() : string.Format("0{0}", agora.Month);
                var anoEmissao = agora.Year.ToString();

                // The due date parts are padded the same way and joined at data_vencimento as
                // year-month-day, the same layout as data_emissao.
                var diaVencimento = entidadeBoletoHibrido.DATAVENCIMENTO.Day > 9 ? entidadeBoletoHibrido.DATAVENCIMENTO.Day.ToString() : string.Format("0{0}", entidadeBoletoHibrido.DATAVENCIMENTO.Day);
                var mesVencimento = entidadeBoletoHibrido.DATAVENCIMENTO.Month > 9 ? entidadeBoletoHibrido.DATAVENCIMENTO.Month.ToString() : string.Format("0{0}", entidadeBoletoHibrido.DATAVENCIMENTO.Month);
                var anoVencimento = entidadeBoletoHibrido.DATAVENCIMENTO.Year.ToString();

                IBPagador pagador = new IBPagador()
                {
                    endereco = new IBEndereco()
                    {
                        logradouro = entidadeBoletoHibrido.ENDERECO,
                        bairro = entidadeBoletoHibrido.BAIRRO,
                        cidade = entidadeBoletoHibrido.CIDADE,
                        uf = entidadeBoletoHibrido.UF,
                        cep = Convert.ToInt32(entidadeBoletoHibrido.CEP.Replace("-", ""))
                    }
                };

                // Dots, hyphens and slashes are stripped and the digit count picks the block: a
                // 14-digit CNPJ is over 11 and goes to pessoa_juridica, an 11-digit CPF to
                // pessoa_fisica. The other block stays null and default Json.NET settings still
                // write it as null.
                if (entidadeBoletoHibrido.CPFCNPJ.Replace(".","").Replace("-","").Replace("/", "").Length > 11)
                {
                    // Convert.ToInt64 drops leading zeros, so a document starting with 0 is sent
                    // with fewer digits, and any other leftover character throws FormatException.
                    pagador.pessoa_juridica = new IBPessoaJuridica()
                    {
                        cnpj = Convert.ToInt64(entidadeBoletoHibrido.CPFCNPJ.Replace(".", "").Replace("-", "").Replace("/", "")),
                        razao_social = entidadeBoletoHibrido.NOME
                    };
                }
                else
                {
                    pagador.pessoa_fisica = new IBPessoaFisica()
                    {
                        cpf = Convert.ToInt64(entidadeBoletoHibrido.CPFCNPJ.Replace(".", "").Replace("-", "").Replace("/", "")),
                        nome = entidadeBoletoHibrido.NOME
                    };
                }

                // nosso_numero is sent as 0, and tipo_especie and flag_aceite are fixed. Members
                // not set here, such as juros_mora or codigo_moeda, go out as null or 0.
                IBDadosCadastrais dadosCadastrais = new IBDadosCadastrais()
                {
                    nosso_numero = 0,
                    numero_documento = numeroDocumento,
                    data_vencimento = anoVencimento + "-" + mesVencimento + "-" + diaVencimento,
                    valor = Convert.ToDouble(entidadeBoletoHibrido.VALOR),
                    tipo_especie = 2,
                    flag_aceite = "S",
                    data_emissao = anoEmissao + "-" + mesEmissao + "-" + diaEmissao
                };

                // The beneficiary document follows the same 11-digit rule; whichever of cpf or
                // cnpj is not chosen stays 0 and is serialized as 0.
                if (cpfCnpjBeneficiario.Replace(".", "").Replace("-", "").Replace("/", "").Length > 11)
                {
                    dadosCadastrais.cnpj = Convert.ToInt64(cpfCnpjBeneficiario.Replace(".", "").Replace("-", "").Replace("/", ""));
                }
                else
                {
                    dadosCadastrais.cpf = Convert.ToInt64(cpfCnpjBeneficiario.Replace(".", "").Replace("-", "").Replace("/", ""));
                }

                IncluirBoletos boleto = new IncluirBoletos()
                {
                    dados_cadastrais = dadosCadastrais,
                    pagador = pagador,
                    tipo_boleto = "HIBRIDO",
                    carteira = "COBRANCA_SIMPLES"
                };

                var jsonString = JsonConvert.SerializeObject(boleto);

                // With ParameterType.RequestBody the first argument is the content type, so the
                // JSON string is sent as the body without change.
                request.AddParameter("application/json", jsonString, ParameterType.RequestBody);

                // Execute is synchronous and by default does not throw on HTTP error statuses, so
                // an error reply's body comes back as the result just like a success.
                RestResponse response = client.Execute(request);

                result = response.Content;

            }
            catch (Exception ex)
            {
                result = "Erro ao Incluir Boleto Caixa Economica" + ex.Message;
            }

            return result;
        }

        #endregion

        #region [Listar Boletos]

        /// <summary>
        /// Looks up one boleto with a GET and no body, on the creation path with nossoNumero
        /// appended.
        /// </summary>
        public string ListarBoletos(string url, string token, string apiKey, int idBeneficiario, long nossoNumero)
        {
            string result = string.Empty;
            try
            {
                RestClient client = new RestClient(url);
                RestRequest request = new RestRequest(string.Format("/cobranca-bancaria/v4/beneficiarios/{0}/boletos/{1}", idBeneficiario, nossoNumero), Method.Get);
                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("Authorization", "Bearer " + token);
                request.AddHeader("apikey", apiKey);

                RestResponse response = client.Execute(request);

                result = response.Content;
            }
            catch (Exception ex)
            {
                // This failure text differs from the other two methods, so a caller checking for
                // errors must know each prefix.
                result = "1 - Erro ao anexar certificado!!! " + ex.Message;
            }

            return result;
        }

        #endregion

        #region [Baixar Boleto]
        /// <summary>
        /// Posts to the v2 baixar path with no body; the boleto is identified only by the
        /// beneficiary id and nossoNumero in the path.
        /// </summary>
        public string BaixarBoleto(string url, string token, string apiKey, int idBeneficiario, long nossoNumero)
        {
            string result = string.Empty;

            try
            {
                RestClient client = new RestClient(url);
                RestRequest request = new RestRequest(string.Format("/cobranca-bancaria/v2/beneficiarios/{0}/boletos/{1}/baixar", idBeneficiario, nossoNumero), Method.Post);
                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("Authorization", "Bearer " + token);
                request.AddHeader("apikey", apiKey);
 
                RestResponse response = client.Execute(request);

                result = response.Content;
            }
            catch (Exception ex)
            {
                result = "Erro ao Baixar Boleto Caixa Economica" + ex.Message;
            }

            return result;
        }

        #endregion
    }
}
