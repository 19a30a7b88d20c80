// Stand-in of the four banks' servers (Banco do Brasil, Bradesco, Caixa, Sicoob) for running and
// testing the library here, where the real ones can't be reached. It keeps tokens, slips,
// statement requests and Pix charges in memory and computes each reply from what it was sent and
// what it holds. It is not the banks' API: only the routes and fields that the library uses.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

namespace BancosApi;

/// <summary>What the stand-in holds; the tests read it where the library has no query call.</summary>
public class Estado
{
    public ConcurrentDictionary<string, bool> Tokens { get; } = new();
    public ConcurrentDictionary<string, JsonObject> BancoDoBrasil { get; } = new();
    public ConcurrentDictionary<long, JsonObject> Bradesco { get; } = new();
    public ConcurrentDictionary<string, JsonObject> Caixa { get; } = new();
    public ConcurrentDictionary<long, JsonObject> Sicoob { get; } = new();
    public ConcurrentDictionary<long, Movimentacao> Movimentacoes { get; } = new();
    public ConcurrentDictionary<string, JsonObject> Pix { get; } = new();
    long numero;

    public long Proximo() => Interlocked.Increment(ref numero);
}

/// <summary>A statement request: its client, its one file and the lines of that file.</summary>
public record Movimentacao(string NumeroCliente, long IdArquivo, List<string> Linhas);

public static class Servidor
{
    public static void Main(string[] args) =>
        Criar(args.SkipWhile(a => a != "--urls").Skip(1).FirstOrDefault() ?? "http://127.0.0.1:5080").Run();

    /// <summary>Builds the app listening on url; the caller starts it.</summary>
    public static WebApplication Criar(string url)
    {
        var builder = WebApplication.CreateBuilder();
        builder.WebHost.UseUrls(url);
        builder.Services.AddSingleton<Estado>();
        var app = builder.Build();

        // Every route but the token ones needs a Bearer token that this server issued.
        app.Use(async (ctx, next) =>
        {
            var auth = ctx.Request.Headers.Authorization.ToString();
            var estado = ctx.RequestServices.GetRequiredService<Estado>();
            if (ctx.Request.Path.Value!.TrimEnd('/').EndsWith("/token")
                || auth.StartsWith("Bearer ") && estado.Tokens.ContainsKey(auth.Substring(7)))
                await next();
            else
                await Erro(401, "token não emitido por este servidor").ExecuteAsync(ctx);
        });

        // Banco do Brasil
        app.MapPost("/bb/oauth/token", (HttpRequest r, Estado e) =>
            r.Query["grant_type"] != "client_credentials" ? Erro(400, "grant_type deve ser client_credentials")
            : !r.Headers.Authorization.ToString().StartsWith("Basic ") ? Erro(401, "credencial Basic ausente")
            : Token(e));

        app.MapPost("/bb/boletos", async (HttpRequest r, Estado e) =>
        {
            var c = await Corpo(r);
            var falta = Falta(x => r.Query[x], "gw-dev-app-key") ?? Falta(c, "numeroTituloCliente", "numeroConvenio", "dataVencimento", "valorOriginal", "pagador.numeroInscricao");
            if (falta != null) return Erro(400, "campo obrigatório ausente: " + falta);
            var numero = (string)c!["numeroTituloCliente"]!;
            c["numero"] = numero;
            c["situacao"] = "A";
            e.BancoDoBrasil[numero] = c;
            return Results.Json(c);
        });

        app.MapGet("/bb/boletos", (HttpRequest r, Estado e) =>
        {
            var falta = Falta(x => r.Query[x], "indicadorSituacao", "agenciaBeneficiario", "contaBeneficiario");
            if (falta != null) return Erro(400, "parâmetro obrigatório ausente: " + falta);
            var boletos = e.BancoDoBrasil.Values.Where(b => (string?)b["situacao"] == r.Query["indicadorSituacao"]);
            return Results.Json(new JsonObject { ["boletos"] = new JsonArray(boletos.Select(b => b.DeepClone()).ToArray()) });
        });

        app.MapGet("/bb/boletos/{numero}", (string numero, HttpRequest r, Estado e) =>
            e.BancoDoBrasil.TryGetValue(numero, out var b) && b["numeroConvenio"]!.ToString() == r.Query["numeroConvenio"]
                ? Results.Json(b) : Erro(404, "boleto não encontrado"));

        app.MapPost("/bb/boletos/{numero}/baixar", async (string numero, HttpRequest r, Estado e) =>
        {
            var c = await Corpo(r);
            var falta = Falta(c, "numeroConvenio");
            if (falta != null) return Erro(400, "campo obrigatório ausente: " + falta);
            if (!e.BancoDoBrasil.TryGetValue(numero, out var b)) return Erro(404, "boleto não encontrado");
            b["situacao"] = "B";
            var agora = DateTime.Now;
            return Results.Json(new { numeroContratoCobranca = b["numeroConvenio"]!.ToString(), dataBaixa = agora.ToString("dd.MM.yyyy"), horarioBaixa = agora.ToString("HH:mm:ss") });
        });

        // Bradesco
        app.MapPost("/bradesco/token", (HttpRequest r, Estado e) =>
            r.Query["grant_type"] != "urn:ietf:params:oauth:grant-type:jwt-bearer" ? Erro(400, "grant_type deve ser jwt-bearer")
            : string.IsNullOrEmpty(r.Query["assertion"]) ? Erro(400, "assertion ausente")
            : Token(e));

        app.MapPost("/bradesco/boleto/registrar", async (HttpRequest r, Estado e) =>
        {
            var c = await Corpo(r);
            var falta = Falta(x => r.Headers[x], "X-Brad-Signature", "X-Brad-Nonce", "X-Brad-Timestamp") ?? Falta(c, "nroCpfCnpjSacdo", "isacdoTitloCobr", "dvctoTitloCobr");
            if (falta != null) return Erro(400, "campo obrigatório ausente: " + falta);
            if (!long.TryParse((string?)c!["nroCpfCnpjSacdo"], NumberStyles.None, CultureInfo.InvariantCulture, out var cpfCnpj))
                return Erro(400, "nroCpfCnpjSacdo deve ter só dígitos");
            var numero = e.Proximo();
            e.Bradesco[numero] = c;
            return Results.Json(new { statusHttp = 200, mensagem = "Título registrado", ctitloCobrCdent = numero, nomeSacado10 = (string?)c["isacdoTitloCobr"], cnpjSacado10 = cpfCnpj, dataVencto10 = (string?)c["dvctoTitloCobr"] });
        });

        // Caixa
        app.MapPost("/caixa/token", (HttpRequest r, Estado e) => TokenPorFormulario(r, e, "grant_type", "client_id", "client_secret"));

        app.MapPost("/caixa/cobranca-bancaria/v4/beneficiarios/{id}/boletos", async (string id, HttpRequest r, Estado e) =>
        {
            var c = await Corpo(r);
            var falta = Falta(x => r.Headers[x], "apikey") ?? Falta(c, "dados_cadastrais.data_vencimento", "dados_cadastrais.valor", "pagador.endereco");
            if (falta != null) return Erro(400, "campo obrigatório ausente: " + falta);
            var numero = e.Proximo();
            c!["dados_cadastrais"]!["nosso_numero"] = numero;
            c["situacao"] = "EM ABERTO";
            e.Caixa[id + "/" + numero] = c;
            return Results.Json(new JsonObject { ["dados_complementares"] = new JsonObject { ["nosso_numero"] = numero } });
        });

        app.MapGet("/caixa/cobranca-bancaria/v4/beneficiarios/{id}/boletos/{nossoNumero}", (string id, string nossoNumero, Estado e) =>
            e.Caixa.TryGetValue(id + "/" + nossoNumero, out var b) ? Results.Json(b) : Erro(404, "boleto não encontrado"));

        app.MapPost("/caixa/cobranca-bancaria/v2/beneficiarios/{id}/boletos/{nossoNumero}/baixar", (string id, string nossoNumero, Estado e) =>
        {
            if (!e.Caixa.TryGetValue(id + "/" + nossoNumero, out var b)) return Erro(404, "boleto não encontrado");
            b["situacao"] = "BAIXADO";
            return Results.Json(new { nosso_numero = long.Parse(nossoNumero), situacao = "BAIXADO" });
        });

        // Sicoob
        app.MapPost("/sicoob/token", (HttpRequest r, Estado e) => TokenPorFormulario(r, e, "client_id", "grant_type"));

        app.MapPost("/sicoob/boletos", async (HttpRequest r, Estado e) =>
        {
            var c = await Corpo(r);
            var falta = Falta(c, "numeroCliente", "codigoModalidade", "valor", "dataVencimento", "pagador.numeroCpfCnpj");
            if (falta != null) return Erro(400, "campo obrigatório ausente: " + falta);
            var numero = e.Proximo();
            c!["nossoNumero"] = numero;
            c["situacaoBoleto"] = "Em Aberto";
            e.Sicoob[numero] = c;
            return Results.Json(new JsonObject { ["resultado"] = c.DeepClone(), ["mensagens"] = new JsonArray() });
        });

        app.MapGet("/sicoob/boletos", (HttpRequest r, Estado e) =>
        {
            var falta = Falta(x => r.Query[x], "numeroCliente", "codigoModalidade", "nossoNumero");
            if (falta != null) return Erro(400, "parâmetro obrigatório ausente: " + falta);
            return long.TryParse(r.Query["nossoNumero"], out var n) && e.Sicoob.TryGetValue(n, out var b) && b["numeroCliente"]!.ToString() == r.Query["numeroCliente"]
                ? Results.Json(new JsonObject { ["resultado"] = b.DeepClone() }) : Erro(404, "boleto não encontrado");
        });

        app.MapPost("/sicoob/boletos/{nossoNumero}/baixar", async (string nossoNumero, HttpRequest r, Estado e) =>
        {
            var c = await Corpo(r);
            var falta = Falta(c, "numeroCliente", "codigoModalidade");
            if (falta != null) return Erro(400, "campo obrigatório ausente: " + falta);
            if (!long.TryParse(nossoNumero, out var n) || !e.Sicoob.TryGetValue(n, out var b) || b["numeroCliente"]!.ToString() != c!["numeroCliente"]!.ToString())
                return Erro(404, "boleto não encontrado");
            b["situacaoBoleto"] = "Baixado";
            return Results.NoContent();
        });

        app.MapPost("/sicoob/movimentacoes", async (HttpRequest r, Estado e) =>
        {
            var c = await Corpo(r);
            var falta = Falta(c, "numeroCliente", "tipoMovimento", "dataInicial", "dataFinal");
            if (falta != null) return Erro(400, "campo obrigatório ausente: " + falta);
            var cliente = c!["numeroCliente"]!.ToString();
            var inicio = (string)c["dataInicial"]!;
            var fim = (string)c["dataFinal"]!;
            // Dates are yyyy-MM-dd, so text order is date order. Type 6 (baixa) picks only cancelled slips.
            var linhas = e.Sicoob.Values
                .Where(b => b["numeroCliente"]!.ToString() == cliente)
                .Where(b => string.CompareOrdinal((string)b["dataVencimento"]!, inicio) >= 0 && string.CompareOrdinal((string)b["dataVencimento"]!, fim) <= 0)
                .Where(b => (int)c["tipoMovimento"]! != 6 || (string?)b["situacaoBoleto"] == "Baixado")
                .Select(b => string.Join(";", b["nossoNumero"], b["seuNumero"], b["valor"], b["dataVencimento"], b["situacaoBoleto"]))
                .ToList();
            var codigo = e.Proximo();
            e.Movimentacoes[codigo] = new Movimentacao(cliente, e.Proximo(), linhas);
            return Results.Json(new { resultado = new { mensagem = "Solicitação recebida", codigoSolicitacao = codigo } });
        });

        app.MapGet("/sicoob/movimentacoes", (HttpRequest r, Estado e) =>
            Solicitacao(r, e) is { } m
                ? Results.Json(new { resultado = new { quantidadeTotalRegistros = m.Linhas.Count.ToString(), quantidadeRegistrosArquivo = m.Linhas.Count, quantidadeArquivo = 1, idArquivos = new[] { m.IdArquivo } } })
                : Erro(404, "solicitação não encontrada"));

        app.MapGet("/sicoob/movimentacoes/download", (HttpRequest r, Estado e) =>
            Solicitacao(r, e) is { } m && m.IdArquivo.ToString() == r.Query["idArquivo"]
                ? Results.Json(new { resultado = new { arquivo = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Join("\n", m.Linhas))), nomeArquivo = $"movimentacao_{r.Query["codigoSolicitacao"]}_{m.IdArquivo}.txt" } })
                : Erro(404, "arquivo não encontrado"));

        app.MapPost("/sicoob/pix/cob", async (HttpRequest r, Estado e) =>
        {
            var c = await Corpo(r);
            var falta = Falta(c, "chave", "valor.original");
            if (falta != null) return Erro(400, "campo obrigatório ausente: " + falta);
            var txid = Guid.NewGuid().ToString("N");
            var cob = new JsonObject
            {
                ["calendario"] = new JsonObject { ["criacao"] = DateTimeOffset.UtcNow.ToString("o"), ["expiracao"] = c!["calendario"]?["expiracao"]?.DeepClone() },
                ["status"] = "ATIVA",
                ["txid"] = txid,
                ["revisao"] = 0,
                ["devedor"] = c["devedor"]?.DeepClone(),
                ["valor"] = c["valor"]!.DeepClone(),
                ["chave"] = c["chave"]!.DeepClone(),
            };
            e.Pix[txid] = cob;
            return Results.Json(cob, statusCode: 201);
        });

        app.MapPatch("/sicoob/pix/cob/{txid}", async (string txid, HttpRequest r, Estado e) =>
        {
            var c = await Corpo(r);
            var falta = Falta(c, "status");
            if (falta != null) return Erro(400, "campo obrigatório ausente: " + falta);
            if (!e.Pix.TryGetValue(txid, out var cob)) return Erro(404, "cobrança não encontrada");
            cob["status"] = c!["status"]!.DeepClone();
            cob["revisao"] = (int)cob["revisao"]! + 1;
            return Results.Json(cob);
        });

        app.MapGet("/sicoob/pix/cob", (HttpRequest r, Estado e) =>
        {
            var falta = Falta(x => r.Query[x], "inicio", "fim", "status");
            if (falta != null) return Erro(400, "parâmetro obrigatório ausente: " + falta);
            var inicio = DateTimeOffset.Parse(r.Query["inicio"]!, CultureInfo.InvariantCulture);
            var fim = DateTimeOffset.Parse(r.Query["fim"]!, CultureInfo.InvariantCulture);
            var cobs = e.Pix.Values.Where(p => (string?)p["status"] == r.Query["status"]
                && DateTimeOffset.Parse((string)p["calendario"]!["criacao"]!, CultureInfo.InvariantCulture) is var criacao && criacao >= inicio && criacao <= fim);
            return Results.Json(new JsonObject { ["cobs"] = new JsonArray(cobs.Select(p => p.DeepClone()).ToArray()) });
        });

        return app;
    }

    static IResult Token(Estado e)
    {
        var token = Convert.ToHexString(Guid.NewGuid().ToByteArray()) + Convert.ToHexString(Guid.NewGuid().ToByteArray());
        e.Tokens[token] = true;
        return Results.Json(new { access_token = token, token_type = "Bearer", expires_in = 3600 });
    }

    /// <summary>A token for a client_credentials form that carries every field named.</summary>
    static async Task<IResult> TokenPorFormulario(HttpRequest r, Estado e, params string[] campos)
    {
        var f = r.HasFormContentType ? await r.ReadFormAsync() : FormCollection.Empty;
        var falta = Falta(x => f[x], campos);
        return falta != null ? Erro(400, "campo obrigatório ausente: " + falta)
            : f["grant_type"] != "client_credentials" ? Erro(400, "grant_type deve ser client_credentials") : Token(e);
    }

    static IResult Erro(int status, string mensagem) => Results.Json(new { mensagem }, statusCode: status);

    /// <summary>The body as a JSON object whatever its Content-Type, or null when it is not one.</summary>
    static async Task<JsonObject?> Corpo(HttpRequest r)
    {
        try { return JsonNode.Parse(await new StreamReader(r.Body).ReadToEndAsync()) as JsonObject; }
        catch (System.Text.Json.JsonException) { return null; }
    }

    /// <summary>The first name whose value is missing or empty, or null when none is.</summary>
    static string? Falta(Func<string, string?> ler, params string[] nomes) => nomes.FirstOrDefault(n => string.IsNullOrEmpty(ler(n)));

    /// <summary>The same for fields of a JSON body, given as paths such as "valor.original".</summary>
    static string? Falta(JsonObject? c, params string[] caminhos) =>
        c == null ? "corpo JSON" : Falta(x => x.Split('.').Aggregate((JsonNode?)c, (n, p) => (n as JsonObject)?[p])?.ToJsonString(), caminhos);

    static Movimentacao? Solicitacao(HttpRequest r, Estado e) =>
        long.TryParse(r.Query["codigoSolicitacao"], out var codigo) && e.Movimentacoes.TryGetValue(codigo, out var m) && m.NumeroCliente == r.Query["numeroCliente"] ? m : null;
}
