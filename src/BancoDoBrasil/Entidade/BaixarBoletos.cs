/*
 * Plain data classes whose lowercase member names match JSON keys, since Newtonsoft maps member
 * names as written. BaixarBoletos is the body of the write-off request. Token receives the
 * access_token read from the authorization response. The other classes only describe payload
 * shapes and hold no logic.
 */
namespace dalmera.Bancos.BancoDoBrasil.Entidade
{
	public class BaixarBoletos
	{
		public int numeroConvenio { get; set; }
	}

	public class BaixarBoletosResult
    {
		public string numeroContratoCobranca { get; set; }
		public string dataBaixa { get; set; }
		public string horarioBaixa { get; set; }
	}

	public class IBBeneficiarioFinal
	{
		public int tipoInscricao { get; set; }
		public int numeroInscricao { get; set; }
		public string nome { get; set; }
	}

	public class IBJurosMora
	{
		public int tipo { get; set; }
		public int porcentagem { get; set; }
		public int valor { get; set; }
	}

	public class IBSegundoDesconto
	{
		public string dataExpiracao { get; set; }
		public int porcentagem { get; set; }
		public int valor { get; set; }
	}

	public class IBTerceiroDesconto
	{
		public string dataExpiracao { get; set; }
		public int porcentagem { get; set; }
		public int valor { get; set; }
	}

	public class IBResultQrCode
	{
		public string url { get; set; }
		public string txId { get; set; }
		public string emv { get; set; }
	}

	/// <summary>
	/// access_token is a public field rather than a property; Newtonsoft maps fields too, and any
	/// other keys in the token response are ignored.
	/// </summary>
	public class Token
    {
		public string access_token;
	}
}
