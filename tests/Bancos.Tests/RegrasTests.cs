/*
 * These tests check rules shared by several banks, using the shared fixture. Each test registers a
 * boleto or Pix charge through the inclusion helpers of the per-bank test classes. It then reads
 * back what the fixture recorded in fx.Estado under the returned number, token or key. The tests
 * cover how a CPF or CNPJ picks the payer kind, how each bank writes dates and amounts, which
 * fields the Bradesco signature covers, and how failures come back as text instead of exceptions.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using dalmera.Bancos.BancoDoBrasil;
using dalmera.Bancos.Bradesco.Entidade;
using dalmera.Bancos.Bradesco.Security;
using dalmera.ENTIDADE;
using Newtonsoft.Json;

namespace Bancos.Tests;

/// <summary>The rules the jobs rest on: payer kind, dates and amounts, the signature, and errors as text.</summary>
[Collection("bancos")]
public class RegrasTests(BancosFixture fx)
{
    /// <summary>
    /// Runs once with a formatted CPF and once with a formatted CNPJ; digits is the same document
    /// without punctuation, e.g. "123.456.789-09" becomes 12345678909.
    /// </summary>
    [Theory]
    [InlineData("123.456.789-09", 12345678909L, false)]
    [InlineData("12.345.678/0001-90", 12345678000190L, true)]
    public void TipoDoPagadorPeloCpfOuCnpj(string documento, long digitos, bool cnpj)
    {
        var numeroBB = BancoDoBrasilTests.Incluir(fx, BancosFixture.Boleto(documento), out _);
        var pagadorBB = fx.Estado.BancoDoBrasil[numeroBB]["pagador"]!;
        // Banco do Brasil records the kind as a number, 2 for CNPJ and 1 for CPF, and the document
        // as a long.
        Assert.Equal(cnpj ? 2 : 1, (int)pagadorBB["tipoInscricao"]!);
        Assert.Equal(digitos, (long)pagadorBB["numeroInscricao"]!);

        // Caixa state is keyed "beneficiary/number", and the payer goes under pessoa_fisica or
        // pessoa_juridica. The next assertion checks that the other branch is absent.
        var pagadorCaixa = fx.Estado.Caixa[$"{CaixaTests.Beneficiario}/{CaixaTests.Incluir(fx, BancosFixture.Boleto(documento))}"]["pagador"]!;
        Assert.Equal(digitos, (long)pagadorCaixa[cnpj ? "pessoa_juridica" : "pessoa_fisica"]![cnpj ? "cnpj" : "cpf"]!);
        Assert.Null(pagadorCaixa[cnpj ? "pessoa_fisica" : "pessoa_juridica"]);

        // Bradesco's inclusion returns JSON, and its ctitloCobrCdent is the key under which the
        // fixture stored the request.
        var registrado = JsonConvert.DeserializeObject<IncluirBoletosResult>(BradescoTests.Incluir(fx, BancosFixture.Boleto(documento)))!;
        var bradesco = fx.Estado.Bradesco[registrado.ctitloCobrCdent];
        Assert.Equal(cnpj ? "2" : "1", (string)bradesco["indCpfCnpjSacdo"]);
        Assert.Equal(digitos.ToString(), (string)bradesco["nroCpfCnpjSacdo"]);
        // The payer's postal code is stored split into a five-digit part and a three-digit part.
        Assert.Equal(("01310", "100"), ((string)bradesco["ccepSacdoTitlo"]!, (string)bradesco["ccomplCepSacdo"]!));

        // The Pix debtor gets either a cpf or a cnpj field with the digits, never both.
        var devedor = fx.Estado.Pix[SicoobTests.CriarPix(fx, new entidadePix { DATAVENCIMENTO = DateTime.Today, VALOR = 1m, CPFCNPJ = digitos.ToString(), NOME = "Devedor", CHAVEPIX = "chave" }).txid]["devedor"]!;
        Assert.Equal(digitos.ToString(), (string)devedor[cnpj ? "cnpj" : "cpf"]);
        Assert.Null(devedor[cnpj ? "cpf" : "cnpj"]);
    }

    [Fact]
    public void DatasEValoresComoCadaBancoRecebe()
    {
        // The due date of 5 March 2027 must come out as "05.03.2027" for Banco do Brasil and
        // Bradesco and as "2027-03-05" for Caixa and Sicoob. The issue date is always today.
        var boleto = BancosFixture.Boleto(vencimento: new DateTime(2027, 3, 5));

        var bb = fx.Estado.BancoDoBrasil[BancoDoBrasilTests.Incluir(fx, boleto, out _)];
        Assert.Equal(("05.03.2027", DateTime.Now.ToString("dd.MM.yyyy"), 150.5), ((string)bb["dataVencimento"]!, (string)bb["dataEmissao"]!, (double)bb["valorOriginal"]!));

        var bradesco = fx.Estado.Bradesco[JsonConvert.DeserializeObject<IncluirBoletosResult>(BradescoTests.Incluir(fx, boleto))!.ctitloCobrCdent];
        // Bradesco takes the amount as 17 zero-padded digits of cents: 150.50 becomes
        // "00000000000015050".
        Assert.Equal(("05.03.2027", DateTime.Now.ToString("dd.MM.yyyy"), "00000000000015050"), ((string)bradesco["dvctoTitloCobr"]!, (string)bradesco["demisTitloCobr"]!, (string)bradesco["vnmnalTitloCobr"]!));

        var caixa = fx.Estado.Caixa[$"{CaixaTests.Beneficiario}/{CaixaTests.Incluir(fx, boleto)}"]["dados_cadastrais"]!;
        Assert.Equal(("2027-03-05", DateTime.Now.ToString("yyyy-MM-dd"), 150.5), ((string)caixa["data_vencimento"]!, (string)caixa["data_emissao"]!, (double)caixa["valor"]!));

        var sicoob = SicoobTests.Incluir(fx, fx.Numero(), boleto);
        Assert.Equal(("2027-03-05", DateTime.Now.ToString("yyyy-MM-dd")), (sicoob.dataVencimento, sicoob.dataEmissao));

        // A charge due today expires at the end of that day in Brasília (UTC-3).
        var antes = DateTimeOffset.UtcNow;
        var pix = SicoobTests.CriarPix(fx, new entidadePix { DATAVENCIMENTO = DateTime.Today, VALOR = 7.5m, CPFCNPJ = "12345678909", NOME = "Devedor", CHAVEPIX = "chave" });
        // Midnight at the start of tomorrow, at UTC-3.
        var fimDoDia = new DateTimeOffset(DateTime.Today.AddDays(1).Ticks, TimeSpan.FromHours(-3));
        Assert.Equal("7.50", pix.valor.original);
        // The expiry in seconds is added to a time taken before the call. The allowed window of 5
        // seconds early to 1 second late absorbs the time the request takes.
        Assert.InRange(antes.AddSeconds(pix.calendario.expiracao), fimDoDia.AddSeconds(-5), fimDoDia.AddSeconds(1));
    }

    [Fact]
    public void AssinaturaBradescoCobreCorpoTokenNonceETimestamp()
    {
        // Signs a fixed body, token, nonce 42 and timestamp with the fixture's certificate, then
        // decodes the Base64 result.
        var assinatura = Convert.FromBase64String(Signer.CreateXBradSignature("token", "2026-12-13T10:00:00-00:00", "{\"corpo\":1}", 42, fx.Certificado));
        using var rsa = fx.Certificado.GetRSAPublicKey()!;

        bool Confere(string texto) => rsa.VerifyData(Encoding.UTF8.GetBytes(texto), assinatura, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        // The signed text is body, token, nonce and timestamp joined by newlines in that order,
        // checked with SHA-256 and PKCS#1 padding. Changing only the body must fail.
        Assert.True(Confere("{\"corpo\":1}\ntoken\n42\n2026-12-13T10:00:00-00:00"));
        Assert.False(Confere("{\"corpo\":2}\ntoken\n42\n2026-12-13T10:00:00-00:00"));
    }

    [Fact]
    public void ErrosVoltamComoTexto()
    {
        // A wrong certificate password turns the token failure into a returned message.
        Assert.StartsWith("1 - Erro ao gerar o token!!! ", SicoobTests.Token(fx, "senha-errada"));
        // A route that does not exist answers 404 with no JSON.
        Assert.StartsWith("1 - Erro ao anexar certificado!!! ", new TokenBancoDoBrasil().GerarToken(fx.Url + "/nenhum/token", "Y2xpZW50ZQ=="));
        // A token the fixture never issued yields a reply that carries the fixture's refusal text.
        Assert.Contains("token não emitido", new BoletoBancoDoBrasil().ListarBoletos(fx.Url + "/bb", "token-falso", "app-key", "A", 452, 123873));
        // An empty document makes the Banco do Brasil inclusion report its error through the out
        // parameter.
        BancoDoBrasilTests.Incluir(fx, BancosFixture.Boleto(""), out var semDocumento);
        Assert.StartsWith("1 - Erro ao anexar certificado!!! ", semDocumento);
    }
}
