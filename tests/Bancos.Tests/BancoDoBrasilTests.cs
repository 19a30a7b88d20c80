using dalmera.Bancos.BancoDoBrasil;
using dalmera.Bancos.BancoDoBrasil.Entidade;
using dalmera.ENTIDADE;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Bancos.Tests;

[Collection("bancos")]
public class BancoDoBrasilTests(BancosFixture fx)
{
    public const int Convenio = 3128557;
    readonly BoletoBancoDoBrasil bb = new();
    string Base => fx.Url + "/bb";

    public static string Token(BancosFixture fx) => new TokenBancoDoBrasil().GerarToken(fx.Url + "/bb/oauth/token", "Y2xpZW50ZTpzZWdyZWRv");

    /// <summary>Registers b under a new number and returns that number.</summary>
    public static string Incluir(BancosFixture fx, entidadeBoletoHibrido b, out string resposta)
    {
        var numero = "000" + Convenio + fx.Numero().ToString("D10");
        resposta = new BoletoBancoDoBrasil().IncluirBoleto(fx.Url + "/bb", Token(fx), "app-key", Convenio, 17, 35, 4, "N", 2, "N", "NF4321", numero, "S", b);
        return numero;
    }

    [Fact]
    public void GerarToken()
    {
        Assert.True(fx.Estado.Tokens.ContainsKey(Token(fx)));
    }

    [Fact]
    public void IncluirBoleto()
    {
        var numero = Incluir(fx, BancosFixture.Boleto(), out var resposta);

        Assert.Equal(numero, (string)JObject.Parse(resposta)["numero"]);
        Assert.Equal("Empresa Pagadora Ltda", (string)fx.Estado.BancoDoBrasil[numero]["pagador"]!["nome"]);

        var milhao = BancosFixture.Boleto();
        milhao.VALOR = 1234567.89m;
        Assert.Equal(1234567.89m, (decimal)fx.Estado.BancoDoBrasil[Incluir(fx, milhao, out _)]["valorOriginal"]!);
    }

    [Fact]
    public void ListarBoletos()
    {
        var aberto = Incluir(fx, BancosFixture.Boleto(), out _);
        var baixado = Incluir(fx, BancosFixture.Boleto(), out _);
        bb.BaixarBoleto(Base, Token(fx), "app-key", baixado, Convenio);

        var abertos = JObject.Parse(bb.ListarBoletos(Base, Token(fx), "app-key", "A", 452, 123873))["boletos"]!.Select(b => (string)b["numero"]).ToList();
        var baixados = JObject.Parse(bb.ListarBoletos(Base, Token(fx), "app-key", "B", 452, 123873))["boletos"]!.Select(b => (string)b["numero"]).ToList();

        Assert.Contains(aberto, abertos);
        Assert.DoesNotContain(baixado, abertos);
        Assert.Contains(baixado, baixados);
    }

    [Fact]
    public void ListarBoletoPorTituloDeCobranca()
    {
        var numero = Incluir(fx, BancosFixture.Boleto(), out _);

        var boleto = JObject.Parse(bb.ListarBoletoPorTituloDeCobranca(Base, Token(fx), numero, "app-key", Convenio));

        Assert.Equal(numero, (string)boleto["numeroTituloCliente"]);
        Assert.Equal("A", (string)boleto["situacao"]);
        Assert.Equal(12345678000190L, (long)boleto["pagador"]!["numeroInscricao"]!);
    }

    [Fact]
    public void BaixarBoleto()
    {
        var numero = Incluir(fx, BancosFixture.Boleto(), out _);

        var baixa = JsonConvert.DeserializeObject<BaixarBoletosResult>(bb.BaixarBoleto(Base, Token(fx), "app-key", numero, Convenio))!;

        Assert.Equal(Convenio.ToString(), baixa.numeroContratoCobranca);
        Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy"), baixa.dataBaixa);
        Assert.Equal("B", (string)JObject.Parse(bb.ListarBoletoPorTituloDeCobranca(Base, Token(fx), numero, "app-key", Convenio))["situacao"]);
    }
}
