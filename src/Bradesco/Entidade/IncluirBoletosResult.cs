/*
 * Mirrors a JSON response with plain properties, several named as in IncluirBoletos, for
 * deserialization with Newtonsoft. Numeric values are typed int or long, so a JSON null or
 * non-numeric text in one of them makes deserialization throw, while a missing key simply leaves 0
 * or null. Dates and several codes stay strings in whatever format the response uses.
 */
namespace dalmera.Bancos.Bradesco.Entidade
{
    public class IncluirBoletosResult
    {
        /// <summary>
        /// Read from the body, not from the HTTP status, which BoletoBradesco does not return to
        /// its caller.
        /// </summary>
        public int statusHttp { get; set; }
        public string mensagem { get; set; }
        public string motivo { get; set; }
        public int cidtfdProdCobr { get; set; }
        /// <summary>
        /// cnegocCobr and ctitloCobrCdent are long here although IncluirBoletos sends them as
        /// strings, so a 12-digit value still fits.
        /// </summary>
        public long cnegocCobr { get; set; }
        /// <summary>
        /// cpssoaJuridContr, ctpoContrNegoc and nseqContrNegoc are int, so a value above 2147483647
        /// makes deserialization throw.
        /// </summary>
        public int cpssoaJuridContr { get; set; }
        public int ctpoContrNegoc { get; set; }
        public int nseqContrNegoc { get; set; }
        public int cprodtServcOper { get; set; }
        public long ctitloCobrCdent { get; set; }
        public int tp08Reg1 { get; set; }
        public int agencCred10 { get; set; }
        public int ctaCred10 { get; set; }
        public string digCred10 { get; set; }
        public int cip10 { get; set; }
        public int codStatus10 { get; set; }
        public string status10 { get; set; }
        public string cedente10 { get; set; }
        public string endCedente10 { get; set; }
        public string baiCedente10 { get; set; }
        /// <summary>
        /// Being int, a postal code with a leading zero loses it, e.g. 01234 reads back as 1234,
        /// while cepcSacado10 keeps its text.
        /// </summary>
        public int cepEndCed10 { get; set; }
        public int cepcCedente10 { get; set; }
        public string cidCedente10 { get; set; }
        public string ufCedente10 { get; set; }
        public int razCredt10 { get; set; }
        public string nomeSacado10 { get; set; }
        public long cnpjSacado10 { get; set; }
        public string endSacado10 { get; set; }
        public string baiSacado10 { get; set; }
        public string cidSacado10 { get; set; }
        public string ufSacado10 { get; set; }
        public int cepSacado10 { get; set; }
        public string cepcSacado10 { get; set; }
        public string aceite10 { get; set; }
        public string enderecoEma10 { get; set; }
        public long cnpjSacador10 { get; set; }
        public int cepSacador10 { get; set; }
        public int cepcSacador10 { get; set; }
        public int tp08Reg2 { get; set; }
        public int cense10 { get; set; }
        public int agenOper10 { get; set; }
        public int bcoDepos10 { get; set; }
        public int agenDepos10 { get; set; }
        public string snumero10 { get; set; }
        public string dataReg10 { get; set; }
        public string especDocto10 { get; set; }
        public int valorIof10 { get; set; }
        public string dataEmis10 { get; set; }
        public string especMoeda10 { get; set; }
        public int qtdeMoeda10 { get; set; }
        public int qtdeCas10 { get; set; }
        public string dataVencto10 { get; set; }
        public string descrMoeda10 { get; set; }
        public int valMoeda10 { get; set; }
        public int valAbat10 { get; set; }
        public int diasProt10 { get; set; }
        public string dataMulta10 { get; set; }
        public int valMulta10 { get; set; }
        public int qtdeCasMul10 { get; set; }
        public int codValMul10 { get; set; }
        public string dataPerm10 { get; set; }
        public int valPerm10 { get; set; }
        public int qtdeCasDe110 { get; set; }
        public int qtdeCasDe210 { get; set; }
        public int qtdeCasDe310 { get; set; }
        public int diasMulta10 { get; set; }
        public int diasJuros10 { get; set; }
        /// <summary>
        /// codBarras10 and linhaDig10 are strings, so leading zeros survive.
        /// </summary>
        public string codBarras10 { get; set; }
        public string linhaDig10 { get; set; }
        public int despCart10 { get; set; }
        public int bcoCentr10 { get; set; }
        public int ageCentr10 { get; set; }
        public int acessEsc10 { get; set; }
        public int oriProt10 { get; set; }
        public int ctpoVencto10 { get; set; }
        public int codInscrProt10 { get; set; }
        public int codDecurPrz10 { get; set; }
        public int qtdDDecurPrz10 { get; set; }
        public int ctpoAbat10 { get; set; }
        public int codComisPerm10 { get; set; }
        public int ctpoDesc110 { get; set; }
        public int ctpoDesc210 { get; set; }
        public int ctpoDesc310 { get; set; }
        public string ctrlPartic10 { get; set; }
        public int diasComisPerm10 { get; set; }
        public int codComisPerm101 { get; set; }
        public int qmoedaComisPerm { get; set; }
        public string cnpjCpfCedente10 { get; set; }
        public int valorMoedaBol10 { get; set; }
        public string dataVenctoBol10 { get; set; }
        public string dataLimitePgt10 { get; set; }
        /// <summary>
        /// dataImpressao10 and horaImpressao10 are int, unlike the other dates, so they must arrive
        /// as numbers or digit-only text.
        /// </summary>
        public int dataImpressao10 { get; set; }
        public int horaImpressao10 { get; set; }
        public int identTitDda10 { get; set; }
        public string exibeLinDig10 { get; set; }
        public string permPgtoParcial { get; set; }
        public int qtdePgtoParcial { get; set; }
        public string cindcdCobrMisto { get; set; }
        public string ialiasAdsaoCta { get; set; }
        public string iconcPgtoSpi { get; set; }
        public string ilinkGeracQrcd { get; set; }
        public string wqrcdPdraoMercd { get; set; }
        public int validadeAposVencimento { get; set; }
        public int sfase { get; set; }
    }
}
