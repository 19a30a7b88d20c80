using dalmera.Bancos.Caixa;
using dalmera.Bancos.Caixa.Entidade;
using dalmera.ENTIDADE;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Bancos.Tests;

[Collection("bancos")]
public class CaixaTests(BancosFixture fx)
{
    public const int Beneficiario = 123456;
    readonly BoletoCaixaEconomica caixa = new();
    string Base => fx.Url + "/caixa";

    public static string Token(BancosFixture fx) => new TokenCaixaEconomica().GerarToken(fx.Url + "/caixa/token", "cliente", "segredo", null);

    /// <summary>Registers b and returns the nosso_numero the bank gave it.</summary>
    public static long Incluir(BancosFixture fx, entidadeBoletoHibrido b) =>
        JsonConvert.DeserializeObject<IncluirBoletosResult>(new BoletoCaixaEconomica().IncluirBoleto(fx.Url + "/caixa", Token(fx), "api-key", Beneficiario, "68.542.653/1018-38", "NF4321", b))!
            .dados_complementares.nosso_numero;

    [Fact]
    public void GerarToken()
    {
        Assert.True(fx.Estado.Tokens.ContainsKey(Token(fx)));
    }

    [Fact]
    public void IncluirBoleto()
    {
        var nossoNumero = Incluir(fx, BancosFixture.Boleto());

        Assert.True(nossoNumero > 0);
        Assert.Equal("NF4321", (string)fx.Estado.Caixa[$"{Beneficiario}/{nossoNumero}"]["dados_cadastrais"]!["numero_documento"]);
    }

    [Fact]
    public void ListarBoletos()
    {
        var nossoNumero = Incluir(fx, BancosFixture.Boleto());

        var boleto = JObject.Parse(caixa.ListarBoletos(Base, Token(fx), "api-key", Beneficiario, nossoNumero));

        Assert.Equal(nossoNumero, (long)boleto["dados_cadastrais"]!["nosso_numero"]!);
        Assert.Equal("EM ABERTO", (string)boleto["situacao"]);
        Assert.Equal("Empresa Pagadora Ltda", (string)boleto["pagador"]!["pessoa_juridica"]!["razao_social"]);
    }

    [Fact]
    public void BaixarBoleto()
    {
        var nossoNumero = Incluir(fx, BancosFixture.Boleto());

        Assert.Equal("BAIXADO", (string)JObject.Parse(caixa.BaixarBoleto(Base, Token(fx), "api-key", Beneficiario, nossoNumero))["situacao"]);
        Assert.Equal("BAIXADO", (string)JObject.Parse(caixa.ListarBoletos(Base, Token(fx), "api-key", Beneficiario, nossoNumero))["situacao"]);
    }
}
