/*
 * Request for movements of one client over a date range, with an int movement type and string
 * dates. Its reply holds a message and an int codigoSolicitacao under resultado.
 */
namespace dalmera.Bancos.Sicoob.Entidade
{
    public class SolicitarMovimentacaoCarteiraCobrancaRegistradaBeneficiarioInformado
    {
        public int numeroCliente { get; set; }
        public int tipoMovimento { get; set; }
        public string dataInicial { get; set; }
        public string dataFinal { get; set; }
    }

    public class SolicitarMovimentacaoCarteiraCobrancaRegistradaBeneficiarioInformadoResult
    {
        public SMCCRBIResult resultado { get; set; }
    }

    public class SMCCRBIResult
    {
        public string mensagem { get; set; }
        public int codigoSolicitacao { get; set; }

    }
}
