/*
 * These tests drive the Sicoob boleto, movement and Pix clients against the fixture's /sicoob
 * routes, checking both the JSON replies and fx.Estado. The static helpers Token, Incluir and
 * CriarPix are also called from RegrasTests. Each helper requests a new token before its call.
 * Boleto tests take a client number from fx.Numero(), so the movement counts are tied to the
 * boletos that test registers. Incluir must run before consulting, settling or listing a boleto,
 * because it fills in the NOSSONUMERO those calls use.
 */
using System.Text;
using dalmera.Bancos.Sicoob;
using dalmera.Bancos.Sicoob.Entidade;
using dalmera.ENTIDADE;
using Newtonsoft.Json;

namespace Bancos.Tests;

/// <summary>
/// The xUnit collection gives these tests the same fixture instance as the other "bancos" classes
/// and keeps them from running in parallel with those classes.
/// </summary>
[Collection("bancos")]
public class SicoobTests(BancosFixture fx)
{
    const string ClientId = "cliente-teste";
    readonly BoletoSicoob sicoob = new();
    readonly MovimentacaoSicoob movimentacao = new();
    readonly PixSicoob pix = new();
    string Url => fx.Url + "/sicoob";

    /// <summary>
    /// The password defaults to the fixture's own; ErrosVoltamComoTexto passes a wrong one to get
    /// the error text.
    /// </summary>
    public static string Token(BancosFixture fx, string senha = BancosFixture.Senha) =>
        new TokenSicoob().GerarToken(fx.Url + "/sicoob/token", ClientId, fx.Pfx, senha, "", "boletoHibrido");

    /// <summary>Registers b for the client and returns the reply, with b.NOSSONUMERO set from it.</summary>
    public static IBResult Incluir(BancosFixture fx, int cliente, entidadeBoletoHibrido b)
    {
        var resposta = new BoletoSicoob().IncluirBoleto(Token(fx), ClientId, fx.Pfx, BancosFixture.Senha, fx.Url + "/sicoob/boletos", cliente, 1, 0, "DM", 0, 0, 3, 1, 1, 1, b);
        var resultado = JsonConvert.DeserializeObject<IncluirBoletosResult>(resposta)!.resultado;
        // The later consult and settle calls take the whole entity, so the nossoNumero returned by
        // the registration is written back into b.
        b.NOSSONUMERO = resultado.nossoNumero.ToString();
        return resultado;
    }

    public static IncluirPixResult CriarPix(BancosFixture fx, entidadePix p) =>
        JsonConvert.DeserializeObject<IncluirPixResult>(new PixSicoob().IncluirPix(Token(fx), ClientId, fx.Pfx, BancosFixture.Senha, fx.Url + "/sicoob/pix/cob", p))!;

    static entidadePix Pix() => new() { DATAVENCIMENTO = DateTime.Today.AddDays(3), VALOR = 25m, CPFCNPJ = "12345678909", NOME = "Fulano de Tal", CHAVEPIX = "pix@empresa.com.br" };

    /// <summary>
    /// Settles b by the NOSSONUMERO that Incluir set, and returns the client's reply text.
    /// </summary>
    string Baixar(int cliente, entidadeBoletoHibrido b) => sicoob.BaixarBoleto(Token(fx), ClientId, fx.Pfx, BancosFixture.Senha, Url + "/boletos/:nossoNumero/baixar", cliente, 1, b);

    /// <summary>
    /// Requests a movement report for all of March 2027, with tipo passed as CODIGOSITUACAO, and
    /// returns the request code that Situacao and the download use.
    /// </summary>
    int Solicitar(int cliente, int tipo) => JsonConvert.DeserializeObject<SolicitarMovimentacaoCarteiraCobrancaRegistradaBeneficiarioInformadoResult>(
        movimentacao.SolicitarMovimentacaoCarteiraCobrancaRegistradaBeneficiarioInformado(Token(fx), ClientId, fx.Pfx, BancosFixture.Senha, Url + "/movimentacoes", cliente,
            new entidadeRetornoSicoob { DATAINICIO = new DateTime(2027, 3, 1), DATAFIM = new DateTime(2027, 3, 31), CODIGOSITUACAO = tipo }))!.resultado.codigoSolicitacao;

    CSSMResult Situacao(int cliente, int codigo) => JsonConvert.DeserializeObject<ConsultarSituacaoSolicitacaoMovimentacaoResult>(
        movimentacao.ConsultarSituacaoSolicitacaoMovimentacao(Token(fx), ClientId, fx.Pfx, BancosFixture.Senha, Url + "/movimentacoes", cliente, codigo))!.resultado;

    [Fact]
    public void GerarToken()
    {
        Assert.True(fx.Estado.Tokens.ContainsKey(Token(fx)));
    }

    [Fact]
    public void IncluirBoleto()
    {
        var resultado = Incluir(fx, fx.Numero(), BancosFixture.Boleto());

        Assert.Equal("4321", resultado.seuNumero);
        Assert.Equal("12345678000190", resultado.pagador.numeroCpfCnpj);
        // Sicoob state is keyed by nossoNumero as a long.
        Assert.Equal("Em Aberto", (string)fx.Estado.Sicoob[resultado.nossoNumero]["situacaoBoleto"]);
    }

    [Fact]
    public void ConsultarBoleto()
    {
        var cliente = fx.Numero();
        var b = BancosFixture.Boleto();
        Incluir(fx, cliente, b);

        var boleto = JsonConvert.DeserializeObject<ConsultarBoletosResult>(sicoob.ConsultarBoleto(Token(fx), ClientId, fx.Pfx, BancosFixture.Senha, Url + "/boletos", cliente, 1, b))!.resultado;

        Assert.Equal(b.NOSSONUMERO, boleto.nossoNumero.ToString());
        Assert.Equal(150.5, boleto.valor);
        Assert.Equal("Em Aberto", boleto.situacaoBoleto);
    }

    [Fact]
    public void BaixarBoleto()
    {
        var cliente = fx.Numero();
        var b = BancosFixture.Boleto();
        Incluir(fx, cliente, b);

        // A successful settlement answers with the text "NoContent", and the stored situation
        // becomes "Baixado".
        Assert.Equal("NoContent", Baixar(cliente, b));
        Assert.Equal("Baixado", (string)fx.Estado.Sicoob[long.Parse(b.NOSSONUMERO)]["situacaoBoleto"]);
    }

    [Fact]
    public void SolicitarMovimentacaoCarteiraCobrancaRegistradaBeneficiarioInformado()
    {
        var cliente = fx.Numero();
        var baixado = BancosFixture.Boleto();
        Incluir(fx, cliente, baixado);
        Incluir(fx, cliente, BancosFixture.Boleto());
        Baixar(cliente, baixado);

        // Type 6 must list only the settled boleto, not the one still open.
        var codigo = Solicitar(cliente, 6);

        // Each report line is separated by ';' with nossoNumero first.
        Assert.Equal([baixado.NOSSONUMERO], fx.Estado.Movimentacoes[codigo].Linhas.Select(l => l.Split(';')[0]));
    }

    [Fact]
    public void ConsultarSituacaoSolicitacaoMovimentacao()
    {
        var cliente = fx.Numero();
        Incluir(fx, cliente, BancosFixture.Boleto());
        Incluir(fx, cliente, BancosFixture.Boleto());

        // With type 1 and two open boletos, the total comes back as the string "2" in a single
        // file.
        var situacao = Situacao(cliente, Solicitar(cliente, 1));

        Assert.Equal("2", situacao.quantidadeTotalRegistros);
        Assert.Equal(1, situacao.quantidadeArquivo);
        Assert.Single(situacao.idArquivos);
    }

    [Fact]
    public void DownloadArquivoMovimentacao()
    {
        var cliente = fx.Numero();
        var noPeriodo = BancosFixture.Boleto();
        Incluir(fx, cliente, noPeriodo);
        // A due date of 1 April 2027 falls outside the March window, so this boleto must not
        // appear in the file.
        Incluir(fx, cliente, BancosFixture.Boleto(vencimento: new DateTime(2027, 4, 1)));
        var codigo = Solicitar(cliente, 1);

        var arquivo = JsonConvert.DeserializeObject<DownloadArquivoMovimentacaoResult>(movimentacao.DownloadArquivoMovimentacao(Token(fx), ClientId, fx.Pfx, BancosFixture.Senha,
            Url + "/movimentacoes/download", cliente, codigo, Situacao(cliente, codigo).idArquivos[0]))!.resultado;

        // The decoded file is one line of nossoNumero, seuNumero, amount, due date and situation.
        Assert.Equal($"{noPeriodo.NOSSONUMERO};4321;150.5;2027-03-05;Em Aberto", Encoding.UTF8.GetString(Convert.FromBase64String(arquivo.arquivo)));
    }

    [Fact]
    public void IncluirPix()
    {
        var cobranca = CriarPix(fx, Pix());

        Assert.Equal("ATIVA", cobranca.status);
        Assert.Equal("pix@empresa.com.br", cobranca.chave);
        Assert.True(fx.Estado.Pix.ContainsKey(cobranca.txid));
    }

    [Fact]
    public void BaixarPix()
    {
        var p = Pix();
        p.TXID = CriarPix(fx, p).txid;

        // Cancelling with a status text answers "OK", and the stored charge takes that status.
        Assert.Equal("OK", pix.BaixarPix(Token(fx), ClientId, fx.Pfx, BancosFixture.Senha, Url + "/pix/cob", "REMOVIDA_PELO_USUARIO_RECEBEDOR", p));
        Assert.Equal("REMOVIDA_PELO_USUARIO_RECEBEDOR", (string)fx.Estado.Pix[p.TXID]["status"]);
    }

    [Fact]
    public void ConsultarPixPorData()
    {
        var txid = CriarPix(fx, Pix()).txid;

        // Lists charges created within an hour either side of now in UTC with status ATIVA,
        // reading only the cobs array.
        var lista = JsonConvert.DeserializeAnonymousType(pix.ConsultarPixPorData(Token(fx), ClientId, fx.Pfx, BancosFixture.Senha, Url + "/pix/cob",
            DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1), "ATIVA"), new { cobs = new List<IncluirPixResult>() })!;

        Assert.Contains(txid, lista.cobs.Select(c => c.txid));
    }
}
