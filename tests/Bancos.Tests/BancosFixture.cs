using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using BancosApi;
using dalmera.ENTIDADE;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace Bancos.Tests;

/// <summary>
/// Starts the stand-in of the banks' servers on a free loopback port for all the tests, and makes
/// a self-signed certificate into a temporary .pfx with a password.
/// </summary>
public class BancosFixture : IAsyncLifetime
{
    public const string Senha = "senha-teste";
    WebApplication app = null!;
    int numero;

    public string Url { get; private set; } = "";
    public string Pfx { get; } = Path.Combine(Path.GetTempPath(), $"bancos-teste-{Guid.NewGuid():N}.pfx");
    public X509Certificate2 Certificado { get; private set; } = null!;
    public Estado Estado => app.Services.GetRequiredService<Estado>();

    public async Task InitializeAsync()
    {
        var porta = new TcpListener(IPAddress.Loopback, 0);
        porta.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)porta.LocalEndpoint).Port;
        porta.Stop();
        app = Servidor.Criar(Url);
        await app.StartAsync();

        using var rsa = RSA.Create(2048);
        var pedido = new CertificateRequest("CN=Bancos Teste", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        using var certificado = pedido.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
        File.WriteAllBytes(Pfx, certificado.Export(X509ContentType.Pfx, Senha));
        Certificado = X509CertificateLoader.LoadPkcs12FromFile(Pfx, Senha);
    }

    public async Task DisposeAsync()
    {
        await app.StopAsync();
        File.Delete(Pfx);
    }

    /// <summary>A number no other test has used, for slips and clients.</summary>
    public int Numero() => 1000 + Interlocked.Increment(ref numero);

    public static entidadeBoletoHibrido Boleto(string cpfCnpj = "12.345.678/0001-90", DateTime? vencimento = null) => new()
    {
        DATAVENCIMENTO = vencimento ?? new DateTime(2027, 3, 5), VALOR = 150.50m, NUMNF = 4321,
        CPFCNPJ = cpfCnpj, NOME = "Empresa Pagadora Ltda", ENDERECO = "Avenida Paulista", NUMERO = "1000",
        BAIRRO = "Bela Vista", CIDADE = "Sao Paulo", UF = "SP", CEP = "01310-100",
    };
}

[CollectionDefinition("bancos")]
public class Bancos : ICollectionFixture<BancosFixture>;
