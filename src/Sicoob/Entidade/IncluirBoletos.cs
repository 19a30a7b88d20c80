/*
 * Request and response shapes for creating a boleto through this namespace's API. Fields are flat
 * camelCase properties, and CPF/CNPJ, CEP and dates travel as strings. IncluirBoletos is the
 * request, and IncluirBoletosResult returns the registered boleto under resultado and code and
 * message pairs under mensagens. Several class names repeat those in
 * dalmera.Bancos.Caixa.Entidade, so code importing both namespaces must qualify them.
 */
using System.Collections.Generic;

namespace dalmera.Bancos.Sicoob.Entidade
{
    /// <summary>
    /// Final beneficiary with document and name as strings; nothing in this file references it.
    /// </summary>
    public class IBBeneficiarioFinal
    {
        public string numeroCpfCnpj { get; set; }
        public string nome { get; set; }
    }

    /// <summary>
    /// Request payer; numeroCpfCnpj and cep are strings, so leading zeros are kept as given.
    /// </summary>
    public class IBPagador
    {
        public string numeroCpfCnpj { get; set; }
        public string nome { get; set; }
        public string endereco { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string cep { get; set; }
        public string uf { get; set; }
    }

    /// <summary>
    /// Credit split entry: bank, branch, account, amount and how it is typed and calculated,
    /// holder, TED codes and float days or date; IncluirBoletos does not reference it.
    /// </summary>
    public class IBRateioCredito
    {
        public int numeroBanco { get; set; }
        public int numeroAgencia { get; set; }
        public int numeroContaCorrente { get; set; }
        public bool contaPrincipal { get; set; }
        public int codigoTipoValorRateio { get; set; }
        public double valorRateio { get; set; }
        public int codigoTipoCalculoRateio { get; set; }
        public string numeroCpfCnpjTitular { get; set; }
        public string nomeTitular { get; set; }
        public int codigoFinalidadeTed { get; set; }
        public string codigoTipoContaDestinoTed { get; set; }
        public int quantidadeDiasFloat { get; set; }
        public string dataFloatCredito { get; set; }
    }

    /// <summary>
    /// Request body. Every member is always serialized, so unset ints go out as 0, pagador as null
    /// and gerarPdf as false.
    /// </summary>
    public class IncluirBoletos
    {
        public int numeroCliente { get; set; }
        public int codigoModalidade { get; set; }
        public int numeroContaCorrente { get; set; }
        public string codigoEspecieDocumento { get; set; }
        /// <summary>
        /// Dates are plain strings; nothing here checks their format, so the caller must send the
        /// layout the API expects.
        /// </summary>
        public string dataEmissao { get; set; }
        public string seuNumero { get; set; }
        public int identificacaoEmissaoBoleto { get; set; }
        public int identificacaoDistribuicaoBoleto { get; set; }
        public double valor { get; set; }
        public string dataVencimento { get; set; }
        public int tipoDesconto { get; set; }
        public int tipoMulta { get; set; }
        public int tipoJurosMora { get; set; }
        public int numeroParcela { get; set; }
        public IBPagador pagador { get; set; }
        public bool gerarPdf { get; set; }
        public int codigoCadastrarPIX { get; set; }
    }

    /// <summary>
    /// Payer as echoed in the reply, with the same string fields as IBPagador.
    /// </summary>
    public class IBResultPagador
    {
        public string nome { get; set; }
        public string numeroCpfCnpj { get; set; }
        public string endereco { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string cep { get; set; }
        public string uf { get; set; }
    }

    /// <summary>
    /// The registered boleto: the request values echoed back plus the assigned nossoNumero,
    /// codigoBarras, linhaDigitavel and qrCode.
    /// </summary>
    public class IBResult
    {
        public int numeroCliente { get; set; }
        public int codigoModalidade { get; set; }
        public int numeroContaCorrente { get; set; }
        /// <summary>
        /// An int, so a nossoNumero beyond the Int32 range makes deserialization throw.
        /// </summary>
        public int nossoNumero { get; set; }
        public string seuNumero { get; set; }
        public string codigoEspecieDocumento { get; set; }
        public string dataEmissao { get; set; }
        public string codigoBarras { get; set; }
        public string linhaDigitavel { get; set; }
        public double valor { get; set; }
        public string dataVencimento { get; set; }
        public int valorAbatimento { get; set; }
        public int tipoDesconto { get; set; }
        public double valorPrimeiroDesconto { get; set; }
        public double valorSegundoDesconto { get; set; }
        public double valorTerceiroDesconto { get; set; }
        public double valorMulta { get; set; }
        public double valorJurosMora { get; set; }
        public int numeroParcela { get; set; }
        public bool aceite { get; set; }
        public IBResultPagador pagador { get; set; }
        /// <summary>
        /// Typed as object, so each element is whatever Json.NET builds from its JSON value, e.g. a
        /// string for a string or a JObject for an object.
        /// </summary>
        public List<object> mensagensInstrucao { get; set; }
        public int quantidadeDiasFloat { get; set; }
        public int tipoJurosMora { get; set; }
        /// <summary>
        /// Dates here stay strings, unlike CBResult where they are parsed to DateTime.
        /// </summary>
        public string dataJurosMora { get; set; }
        public int tipoMulta { get; set; }
        public string dataMulta { get; set; }
        public int identificacaoEmissaoBoleto { get; set; }
        public int identificacaoDistribuicaoBoleto { get; set; }
        public int codigoProtesto { get; set; }
        public int codigoNegativacao { get; set; }
        public string qrCode { get; set; }
        public int numeroContratoCobranca { get; set; }
    }

    public class IBMensagem
    {
        public string mensagem { get; set; }
        public string codigo { get; set; }
    }

    /// <summary>
    /// Reply wrapper; resultado may be null while mensagens carries codes and texts.
    /// </summary>
    public class IncluirBoletosResult
    {
        public IBResult resultado { get; set; }
        public List<IBMensagem> mensagens { get; set; }
    }
}
