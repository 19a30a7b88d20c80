// Registers, queries and cancels one Sicoob slip and creates one Pix charge through the library,
// against the address given (by default the stand-in in stubs/BancosApi).
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using dalmera.Bancos.Sicoob;
using dalmera.Bancos.Sicoob.Entidade;
using dalmera.ENTIDADE;
using Newtonsoft.Json;

var servidor = (args.Length > 0 ? args[0] : "http://127.0.0.1:5080").TrimEnd('/') + "/sicoob";

// Sicoob's calls load the client certificate from a .pfx path with its password.
var senha = "exemplo";
var pfx = Path.Combine(Path.GetTempPath(), "exemplo-sicoob.pfx");
using (var rsa = RSA.Create(2048))
{
    var pedido = new CertificateRequest("CN=Exemplo", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
    using var certificado = pedido.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
    File.WriteAllBytes(pfx, certificado.Export(X509ContentType.Pfx, senha));
}

var clientId = "cliente-exemplo";
var token = new TokenSicoob().GerarToken(servidor + "/token", clientId, pfx, senha, "", "boletoHibrido");
Console.WriteLine("Token: " + token);

var boleto = new entidadeBoletoHibrido
{
    DATAVENCIMENTO = DateTime.Today.AddDays(10), VALOR = 150.50m, NUMNF = 1234,
    CPFCNPJ = "12.345.678/0001-90", NOME = "Empresa Exemplo Ltda", ENDERECO = "Avenida Paulista", NUMERO = "1000",
    BAIRRO = "Bela Vista", CIDADE = "São Paulo", UF = "SP", CEP = "01310-100",
};
var sicoob = new BoletoSicoob();
var incluido = sicoob.IncluirBoleto(token, clientId, pfx, senha, servidor + "/boletos", 25546454, 1, 0, "DM", 0, 0, 3, 1, 1, 1, boleto);
Console.WriteLine("Boleto registrado: " + incluido);
boleto.NOSSONUMERO = JsonConvert.DeserializeObject<IncluirBoletosResult>(incluido).resultado.nossoNumero.ToString();

Console.WriteLine("Boleto consultado: " + sicoob.ConsultarBoleto(token, clientId, pfx, senha, servidor + "/boletos", 25546454, 1, boleto));
Console.WriteLine("Baixa: " + sicoob.BaixarBoleto(token, clientId, pfx, senha, servidor + "/boletos/:nossoNumero/baixar", 25546454, 1, boleto));

var pix = new entidadePix { DATAVENCIMENTO = DateTime.Today.AddDays(3), VALOR = 25m, CPFCNPJ = "12345678909", NOME = "Fulano de Tal", CHAVEPIX = "pix@exemplo.com.br" };
Console.WriteLine("Pix: " + new PixSicoob().IncluirPix(token, clientId, pfx, senha, servidor + "/pix/cob", pix));
File.Delete(pfx);
