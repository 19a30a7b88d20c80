/*
 * Defines the JSON body for the charge registration request. BoletoBradesco.IncluirBoleto fills
 * one IncluirBoletos, JsonConvert serializes it, and that exact string is both signed and posted.
 * Newtonsoft writes each property under its name as spelled here, so renaming or adding a property
 * changes the body and therefore the signed text. Every value is a string, so numbers, dates and
 * amounts travel as JSON strings in whatever format IncluirBoleto produced.
 */
namespace dalmera.Bancos.Bradesco.Entidade
{
    /// <summary>
    /// With default serializer settings an unset property is written as null rather than left out;
    /// IncluirBoleto gives blank fields "" or "0" instead of leaving them null.
    /// </summary>
    public class IncluirBoletos
    {
        public string ctitloCobrCdent { get; set; }
        public string registrarTitulo { get; set; }
        public string codUsuario { get; set; }
        /// <summary>
        /// This and the next two properties hold the 8-, 4- and 2-character slices of the caller's
        /// cpfCnpj, in that order.
        /// </summary>
        public string nroCpfCnpjBenef { get; set; }
        public string filCpfCnpjBenef { get; set; }
        public string digCpfCnpjBenef { get; set; }
        public string tipoAcesso { get; set; }
        public string cpssoaJuridContr { get; set; }
        public string ctpoContrNegoc { get; set; }
        public string nseqContrNegoc { get; set; }
        public string cidtfdProdCobr { get; set; }
        public string cnegocCobr { get; set; }
        /// <summary>
        /// Each filler property is set to an empty string by IncluirBoleto, so its key is still
        /// present in the body.
        /// </summary>
        public string filler { get; set; }
        public string codigoBanco { get; set; }
        public string eNseqContrNegoc { get; set; }
        public string tipoRegistro { get; set; }
        public string cprodtServcOper { get; set; }
        public string ctitloCliCdent { get; set; }
        /// <summary>
        /// This and dvctoTitloCobr hold dd.MM.yyyy text: the issue date from the local clock, the
        /// due date from the entity.
        /// </summary>
        public string demisTitloCobr { get; set; }
        public string dvctoTitloCobr { get; set; }
        public string cidtfdTpoVcto { get; set; }
        public string cindcdEconmMoeda { get; set; }
        /// <summary>
        /// Amount as 17 zero-padded digits with no separators; qmoedaNegocTitlo receives the
        /// identical string.
        /// </summary>
        public string vnmnalTitloCobr { get; set; }
        public string qmoedaNegocTitlo { get; set; }
        public string cespceTitloCobr { get; set; }
        public string cindcdAceitSacdo { get; set; }
        public string ctpoProteTitlo { get; set; }
        public string ctpoPrzProte { get; set; }
        public string ctpoProteDecurs { get; set; }
        public string ctpoPrzDecurs { get; set; }
        public string cctrlPartcTitlo { get; set; }
        public string cformaEmisPplta { get; set; }
        public string cindcdPgtoParcial { get; set; }
        public string qtdePgtoParcial { get; set; }
        public string filler1 { get; set; }
        public string ptxJuroVcto { get; set; }
        public string vdiaJuroMora { get; set; }
        public string qdiaInicJuro { get; set; }
        public string pmultaAplicVcto { get; set; }
        public string vmultaAtrsoPgto { get; set; }
        public string qdiaInicMulta { get; set; }
        public string pdescBonifPgto01 { get; set; }
        public string vdescBonifPgto01 { get; set; }
        public string dlimDescBonif1 { get; set; }
        public string pdescBonifPgto02 { get; set; }
        public string vdescBonifPgto02 { get; set; }
        public string dlimDescBonif2 { get; set; }
        public string pdescBonifPgto03 { get; set; }
        public string vdescBonifPgto03 { get; set; }
        public string dlimDescBonif3 { get; set; }
        public string ctpoPrzCobr { get; set; }
        public string pdescBonifPgto { get; set; }
        public string vdescBonifPgto { get; set; }
        public string dlimBonifPgto { get; set; }
        public string vabtmtTitloCobr { get; set; }
        public string viofPgtoTitlo { get; set; }
        public string filler2 { get; set; }
        /// <summary>
        /// Name and address fields from here on arrive already cut to length, e.g. at most 70
        /// characters here and 2 for csglUfSacdo.
        /// </summary>
        public string isacdoTitloCobr { get; set; }
        public string elogdrSacdoTitlo { get; set; }
        public string enroLogdrSacdo { get; set; }
        public string ecomplLogdrSacdo { get; set; }
        public string ccepSacdoTitlo { get; set; }
        public string ccomplCepSacdo { get; set; }
        public string ebairoLogdrSacdo { get; set; }
        public string imunSacdoTitlo { get; set; }
        public string csglUfSacdo { get; set; }
        /// <summary>
        /// Set to 2 when the stripped CPFCNPJ has more than 11 digits, otherwise 1; nroCpfCnpjSacdo
        /// holds those digits.
        /// </summary>
        public string indCpfCnpjSacdo { get; set; }
        public string nroCpfCnpjSacdo { get; set; }
        public string renderEletrSacdo { get; set; }
        public string cdddFoneSacdo { get; set; }
        public string cfoneSacdoTitlo { get; set; }
        public string bancoDeb { get; set; }
        public string agenciaDeb { get; set; }
        public string agenciaDebDv { get; set; }
        public string contaDeb { get; set; }
        public string bancoCentProt { get; set; }
        public string agenciaDvCentPr { get; set; }
        /// <summary>
        /// From here through cfoneSacdrTitlo, IncluirBoleto always sends either an empty string or
        /// "0".
        /// </summary>
        public string isacdrAvalsTitlo { get; set; }
        public string elogdrSacdrAvals { get; set; }
        public string enroLogdrSacdr { get; set; }
        public string ecomplLogdrSacdr { get; set; }
        public string ccepSacdrTitlo { get; set; }
        public string ccomplCepSacdr { get; set; }
        public string ebairoLogdrSacdr { get; set; }
        public string imunSacdrAvals { get; set; }
        public string csglUfSacdr { get; set; }
        public string indCpfCnpjSacdr { get; set; }
        public string nroCpfCnpjSacdr { get; set; }
        public string renderEletrSacdr { get; set; }
        public string cdddFoneSacdr { get; set; }
        public string cfoneSacdrTitlo { get; set; }
        public string filler3 { get; set; }
        /// <summary>
        /// fase and cindcdCobrMisto carry the caller's QR code phase and indicator; the properties
        /// after them are sent blank, except validadeAposVencimento, which is "0".
        /// </summary>
        public string fase { get; set; }
        public string cindcdCobrMisto { get; set; }
        public string ialiasAdsaoCta { get; set; }
        public string iconcPgtoSpi { get; set; }
        public string caliasAdsaoCta { get; set; }
        public string ilinkGeracQrcd { get; set; }
        public string wqrcdPdraoMercd { get; set; }
        public string validadeAposVencimento { get; set; }
        public string filler4 { get; set; }
    }
}
