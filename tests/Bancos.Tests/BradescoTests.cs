using dalmera.Bancos.Bradesco;
using dalmera.Bancos.Bradesco.Entidade;
using dalmera.ENTIDADE;
using Newtonsoft.Json;

namespace Bancos.Tests;

[Collection("bancos")]
public class BradescoTests(BancosFixture fx)
{
    public static string Token(BancosFixture fx) => new TokenBradesco().GerarToken(fx.Url + "/bradesco/token", "eyJhbGciOiJSUzI1NiJ9.eyJzdWIiOiJ0ZXN0ZSJ9.YXNzaW5hZG8");

    /// <summary>Registers b with every optional field "0", as a caller without them would.</summary>
    public static string Incluir(BancosFixture fx, entidadeBoletoHibrido b)
    {
        var v = "0";
        return new BoletoBradesco().IncluirBoleto(fx.Url + "/bradesco/boleto/registrar", 1734712345678, "2026-12-13T10:00:00-00:00", "SHA256", Token(fx), "68542653101838", "acesso", fx.Certificado, b,
            v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v,
            v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v, v);
    }

    [Fact]
    public void GerarToken()
    {
        Assert.True(fx.Estado.Tokens.ContainsKey(Token(fx)));
    }

    [Fact]
    public void IncluirBoleto()
    {
        var resultado = JsonConvert.DeserializeObject<IncluirBoletosResult>(Incluir(fx, BancosFixture.Boleto()))!;

        Assert.Equal(200, resultado.statusHttp);
        Assert.Equal("Empresa Pagadora Ltda", resultado.nomeSacado10);
        Assert.Equal(12345678000190L, resultado.cnpjSacado10);
        Assert.Equal("4321", (string)fx.Estado.Bradesco[resultado.ctitloCobrCdent]["ctitloCliCdent"]);
        Assert.Equal(68542653101838L, JsonConvert.DeserializeObject<IncluirBoletosResult>("{\"cnpjSacador10\":68542653101838}")!.cnpjSacador10);
    }
}
