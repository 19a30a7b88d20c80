/*
 * Builds and sends a charge registration request to the bank API at url. IncluirBoleto combines an
 * entidadeBoletoHibrido with many caller-supplied contract and charge settings into an
 * IncluirBoletos object, then serializes it to JSON. It signs that exact JSON with
 * Signer.CreateXBradSignature and posts it with headers for the bearer token, signature, nonce,
 * timestamp, algorithm, cpf-cnpj and access-token. The bearer token and access token are taken as
 * given; this method does not fetch them. No state is kept between calls, and the result is either
 * the raw response body or an error string.
 */
using dalmera.Bancos.Bradesco.Entidade;
using dalmera.Bancos.Bradesco.Helpers;
using dalmera.Bancos.Bradesco.Security;
using dalmera.ENTIDADE;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Security.Cryptography.X509Certificates;

namespace dalmera.Bancos.Bradesco
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of calls, and each call creates its own
    /// RestClient.
    /// </summary>
    public class BoletoBradesco
    {
        /// <summary>
        /// Most string parameters are copied unchanged into the matching IncluirBoletos property,
        /// so they must already be in the format the API expects. Only cpfCnpj, the entity fields,
        /// the amount and the current date are reshaped here. cpfCnpj must hold at least 14
        /// unformatted characters: it is cut into 8, 4 and 2, e.g. 12345678000195 gives 12345678,
        /// 0001 and 95. The amount is the text of Convert.ToString(VALOR) with commas and dots
        /// removed, left-padded with zeros to 17, so "150,50" gives 00000000000015050 and the
        /// decimals depend on how VALOR formats.
        /// </summary>
        public string IncluirBoleto(string url, 
                                    long jti, 
                                    string timeStamp, 
                                    string algorithm,
                                    string token,
                                    string cpfCnpj,
                                    string accessToken,
                                    X509Certificate2 certificate,
                                    entidadeBoletoHibrido entidadeBoletoHibrido,
                                    string tituloCobranca,
                                    string registrarTitulo,
                                    string codigoUsuario,
                                    string tipoAcesso,
                                    string codigoPessoaJuridicaContrato,
                                    string tipoContrato,
                                    string numeroContrato,
                                    string indicadorProdutoCobrancaCarteira,
                                    string numeroContratoAgenciaConta,
                                    string codigoBanco,
                                    string numeroContratoNegocio,
                                    string tipoRegistro,
                                    string codigoProdutoCobranca,
                                    string identificadorTipoVencimento,
                                    string identificadorMoedaTitulo,
                                    string codigoEspecieTitulo,
                                    string identificadorAceiteDevedorSacado,
                                    string tipoProtestoAutomaticoTitulo,
                                    string quantidadeDiasAposVencimentoProtestoAutomaticoNegativacao,
                                    string tipoDecursoProtesto,
                                    string quantidadeDiasDecursoProtesto,
                                    string formaEmissaoBoleto,
                                    string indicadorPagamentoParcial,
                                    string quantidadePagamentoParcial,
                                    string percentualJurosMesAposVencimento,
                                    string valorDiarioJurosAposVencimento,
                                    string quantidadeDiasAposVencimentoIncidenciaJuros,
                                    string percentualMultaAposVencimento,
                                    string valorMultaAposVencimento,
                                    string quantidadeDiasAposVencimentoIncidenciaMulta,
                                    string primeiroPercentualDesconto,
                                    string primeiroValorDesconto,
                                    string primeiroDataLimiteDesconto,
                                    string segundoPercentualDesconto,
                                    string segundoValorDesconto,
                                    string segundoDataLimiteDesconto,
                                    string terceiroPercentualDesconto,
                                    string terceiroValorDesconto,
                                    string terceiroDataLimiteDesconto,
                                    string tipoPrazoDescontoBonificacao,
                                    string percentualDescontoBonificacao,
                                    string valorDescontoBonificacao,
                                    string dataLimiteDescontoBonificacao,
                                    string valorAbatimentoTitulo,
                                    string valorIOFTitulo,
                                    string codigoBancoParaDebito,
                                    string numeroAgenciaParaDebito,
                                    string digitoVerificadorAgenciaParaDebito,
                                    string numeroContaParaDebito,
                                    string codigoBancoProtesto,
                                    string numeroAgenciaProtesto,
                                    string faseAtualizacaoQrCode,
                                    string identificadorRegistroTituloQrCode)
        {
            // Starts empty and is replaced by either the response body or the error message, so an
            // empty or null result comes from the response itself and not from a caught error.
            string retorno = string.Empty;
            // The try spans slicing, serialization, signing and the HTTP call, so a short cpfCnpj
            // or CEP, a null entity field or an exception from the signer all end in the same
            // catch.
            try
            {
                /*dados gerar boleto*/
                var agora = DateTime.Now;
                var diaemissao = agora.Day > 9 ? Convert.ToString(agora.Day) : $"0{agora.Day}";
                // Day and month are zero-padded to two digits, so a day of 5 becomes 05 and both
                // dates below read dd.MM.yyyy. The issue date is the local clock, read once at call time.
                var mesemissao = agora.Month > 9 ? Convert.ToString(agora.Month) : $"0{agora.Month}";
                var anoemissao = Convert.ToString(agora.Year);
                // The due date comes from the entity's DATAVENCIMENTO and is padded the same way,
                // so day 7 of month 3 gives 07.03 followed by the four-digit year; its time of day
                // is ignored.
                var diavencimento = entidadeBoletoHibrido.DATAVENCIMENTO.Day > 9 ? Convert.ToString(entidadeBoletoHibrido.DATAVENCIMENTO.Day) : $"0{entidadeBoletoHibrido.DATAVENCIMENTO.Day}";
                var mesvencimento = entidadeBoletoHibrido.DATAVENCIMENTO.Month > 9 ? Convert.ToString(entidadeBoletoHibrido.DATAVENCIMENTO.Month) : $"0{entidadeBoletoHibrido.DATAVENCIMENTO.Month}";
                var anovencimento = Convert.ToString(entidadeBoletoHibrido.DATAVENCIMENTO.Year);

                // NOME is cut to at most 70 characters, ENDERECO and BAIRRO to 40, NUMERO to 10,
                // CIDADE to 30 and UF to 2; shorter values pass whole. CEP loses its hyphen and is
                // split 5 and 3, so 12345-678 gives 12345 and 678, and fewer than 8 characters
                // throws. CPFCNPJ is stripped of dots, hyphens and slashes: more than 11 digits
                // gives indicator 2 and the first 14, otherwise 1 and the whole, so 12 or 13
                // digits throws. COMPLOGRADOURO, EMAILSACADO, the zero phone and the blank
                // ...Sacdr fields are the same on every call.
                var incluirBoletos = new IncluirBoletos()
                {
                    ctitloCobrCdent = tituloCobranca,
                    registrarTitulo = registrarTitulo,
                    codUsuario = codigoUsuario,
                    nroCpfCnpjBenef = cpfCnpj.Substring(0, 8),
                    filCpfCnpjBenef = cpfCnpj.Substring(8, 4),
                    digCpfCnpjBenef = cpfCnpj.Substring(12, 2),
                    tipoAcesso = tipoAcesso,
                    cpssoaJuridContr = codigoPessoaJuridicaContrato,
                    ctpoContrNegoc = tipoContrato, 
                    nseqContrNegoc = numeroContrato, 
                    cidtfdProdCobr = indicadorProdutoCobrancaCarteira, 
                    cnegocCobr = numeroContratoAgenciaConta, 
                    filler = "",
                    codigoBanco = codigoBanco,
                    eNseqContrNegoc = numeroContratoNegocio,
                    tipoRegistro = tipoRegistro,
                    cprodtServcOper = codigoProdutoCobranca,
                    ctitloCliCdent = Convert.ToString(entidadeBoletoHibrido.NUMNF),
                    demisTitloCobr = $"{diaemissao}.{mesemissao}.{anoemissao}",
                    dvctoTitloCobr = $"{diavencimento}.{mesvencimento}.{anovencimento}",
                    cidtfdTpoVcto = identificadorTipoVencimento,
                    cindcdEconmMoeda = identificadorMoedaTitulo,
                    vnmnalTitloCobr = Convert.ToString(entidadeBoletoHibrido.VALOR).Replace(",", "").Replace(".", "").PadLeft(17, '0'),
                    qmoedaNegocTitlo = Convert.ToString(entidadeBoletoHibrido.VALOR).Replace(",", "").Replace(".", "").PadLeft(17, '0'),
                    cespceTitloCobr = codigoEspecieTitulo,
                    cindcdAceitSacdo = identificadorAceiteDevedorSacado,
                    ctpoProteTitlo = tipoProtestoAutomaticoTitulo,
                    ctpoPrzProte = quantidadeDiasAposVencimentoProtestoAutomaticoNegativacao,
                    ctpoProteDecurs = tipoDecursoProtesto,
                    ctpoPrzDecurs = quantidadeDiasDecursoProtesto,
                    cctrlPartcTitlo = "",
                    cformaEmisPplta = formaEmissaoBoleto,
                    cindcdPgtoParcial = indicadorPagamentoParcial,
                    qtdePgtoParcial = quantidadePagamentoParcial,
                    filler1 = "",
                    ptxJuroVcto = percentualJurosMesAposVencimento,
                    vdiaJuroMora = valorDiarioJurosAposVencimento, 
                    qdiaInicJuro = quantidadeDiasAposVencimentoIncidenciaJuros, 
                    pmultaAplicVcto = percentualMultaAposVencimento, 
                    vmultaAtrsoPgto = valorMultaAposVencimento, 
                    qdiaInicMulta = quantidadeDiasAposVencimentoIncidenciaMulta,
                    pdescBonifPgto01 = primeiroPercentualDesconto, 
                    vdescBonifPgto01 = primeiroValorDesconto, 
                    dlimDescBonif1 = primeiroDataLimiteDesconto,
                    pdescBonifPgto02 = segundoPercentualDesconto,
                    vdescBonifPgto02 = segundoValorDesconto,
                    dlimDescBonif2 = segundoDataLimiteDesconto,
                    pdescBonifPgto03 = terceiroPercentualDesconto,
                    vdescBonifPgto03 = terceiroValorDesconto,
                    dlimDescBonif3 = terceiroDataLimiteDesconto,
                    ctpoPrzCobr = tipoPrazoDescontoBonificacao,
                    pdescBonifPgto = percentualDescontoBonificacao, 
                    vdescBonifPgto = valorDescontoBonificacao,
                    dlimBonifPgto = dataLimiteDescontoBonificacao,
                    vabtmtTitloCobr = valorAbatimentoTitulo,
                    viofPgtoTitlo = valorIOFTitulo,
                    filler2 = "",
                    isacdoTitloCobr = entidadeBoletoHibrido.NOME.Substring(0, entidadeBoletoHibrido.NOME.Length > 70 ? 70 : entidadeBoletoHibrido.NOME.Length),
                    elogdrSacdoTitlo = entidadeBoletoHibrido.ENDERECO.Substring(0, entidadeBoletoHibrido.ENDERECO.Length > 40 ? 40 : entidadeBoletoHibrido.ENDERECO.Length),
                    enroLogdrSacdo = entidadeBoletoHibrido.NUMERO.Substring(0, entidadeBoletoHibrido.NUMERO.Length > 10 ? 10 : entidadeBoletoHibrido.NUMERO.Length),
                    ecomplLogdrSacdo = "COMPLOGRADOURO",
                    ccepSacdoTitlo = entidadeBoletoHibrido.CEP.Replace("-", "").Substring(0, 5),
                    ccomplCepSacdo = entidadeBoletoHibrido.CEP.Replace("-", "").Substring(5, 3),
                    ebairoLogdrSacdo = entidadeBoletoHibrido.BAIRRO.Substring(0, entidadeBoletoHibrido.BAIRRO.Length > 40 ? 40 : entidadeBoletoHibrido.BAIRRO.Length),
                    imunSacdoTitlo = entidadeBoletoHibrido.CIDADE.Substring(0, entidadeBoletoHibrido.CIDADE.Length > 30 ? 30 : entidadeBoletoHibrido.CIDADE.Length),
                    csglUfSacdo = entidadeBoletoHibrido.UF.Substring(0, entidadeBoletoHibrido.UF.Length > 2 ? 2 : entidadeBoletoHibrido.UF.Length),
                    indCpfCnpjSacdo = entidadeBoletoHibrido.CPFCNPJ.Replace(".","").Replace("-", "").Replace("/", "").Length > 11 ? "2" : "1",
                    nroCpfCnpjSacdo = entidadeBoletoHibrido.CPFCNPJ.Replace(".", "").Replace("-", "").Replace("/", "").Substring(0,entidadeBoletoHibrido.CPFCNPJ.Replace(".", "").Replace("-", "").Replace("/", "").Length > 11 ? 14 : entidadeBoletoHibrido.CPFCNPJ.Replace(".", "").Replace("-", "").Replace("/", "").Length),
                    renderEletrSacdo = "EMAILSACADO",
                    cdddFoneSacdo = "000",
                    cfoneSacdoTitlo = "00000000000",
                    bancoDeb = codigoBancoParaDebito,
                    agenciaDeb = numeroAgenciaParaDebito,
                    agenciaDebDv = digitoVerificadorAgenciaParaDebito,
                    contaDeb = numeroContaParaDebito,
                    bancoCentProt = codigoBancoProtesto,
                    agenciaDvCentPr = numeroAgenciaProtesto,
                    isacdrAvalsTitlo = "",
                    elogdrSacdrAvals = "",
                    enroLogdrSacdr = "",
                    ecomplLogdrSacdr = "",
                    ccepSacdrTitlo = "0",
                    ccomplCepSacdr = "0",
                    ebairoLogdrSacdr = "",
                    imunSacdrAvals = "",
                    csglUfSacdr = "",
                    indCpfCnpjSacdr = "0",
                    nroCpfCnpjSacdr = "0",
                    renderEletrSacdr = "",
                    cdddFoneSacdr = "0",
                    cfoneSacdrTitlo = "0",
                    filler3 = "",
                    fase = faseAtualizacaoQrCode,
                    cindcdCobrMisto = identificadorRegistroTituloQrCode,
                    ialiasAdsaoCta = "",
                    iconcPgtoSpi = "",
                    caliasAdsaoCta = "",
                    ilinkGeracQrcd = "",
                    wqrcdPdraoMercd = "",
                    validadeAposVencimento = "0",
                    filler4 = ""
                };
                /*retorna json boleto*/
                var data = JsonConvert.SerializeObject(incluirBoletos);

                // Monta envio para api bradesco                
                // algorithm travels only as the X-Brad-Algorithm header; it is not passed to the signer.
                // The signature covers this exact body string with the timestamp and jti. The body
                // and headers below must carry these same values, so data must not change after
                // this line.
                var signed = Signer.CreateXBradSignature(token, timeStamp, data, jti, certificate);

                // The request resource below is empty, so the post goes to url exactly as passed
                // in.
                var client = new RestClient(url);
                // ExecutePost sends the request as a POST, so the Method.Get given here does not
                // decide the verb.
                var request = new RestRequest("", Method.Get);
                request.AddHeader("Content-Type", "application/json");
                // The same token string was passed to the signer, so this header and the signature
                // must use one token.
                request.AddHeader("Authorization", "Bearer " + token);
                request.AddHeader("X-Brad-Signature", signed);
                // Carries the same jti the signature was built from.
                request.AddHeader("X-Brad-Nonce", jti);
                // Must equal the timeStamp given to the signer, or the header and signature will
                // describe different requests.
                request.AddHeader("X-Brad-Timestamp", timeStamp);
                request.AddHeader("X-Brad-Algorithm", algorithm);
                request.AddHeader("cpf-cnpj", cpfCnpj);
                // accessToken appears only in this header; it plays no part in the signature.
                request.AddHeader("access-token", accessToken);
                // The body is the same data string that was signed, unchanged.
                request.AddParameter("application/json", data, ParameterType.RequestBody);
                // Synchronous: blocks the calling thread until the response arrives.
                RestResponse response = client.ExecutePost(request);
                // Only the body is kept; the status code and headers are dropped, so an error body
                // from the API returns the same way as a success body.
                retorno = response.Content;
            }
            catch (Exception ex)
            {
                // Any exception, whatever its cause, yields this same text with the exception
                // message appended, always starting with 1 - .
                retorno = "1 - Erro ao anexar certificado!!! " + ex.Message;
            }            

            return retorno;
        }
    }
}
