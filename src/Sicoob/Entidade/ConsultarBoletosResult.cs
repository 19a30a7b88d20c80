/*
 * Response shape for a boleto query: ConsultarBoletosResult wraps one CBResult under resultado.
 * CBResult nests the payer, the instruction messages and a list of history entries. Dates here are
 * DateTime, so Json.NET parses them on read, and a missing date stays DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace dalmera.Bancos.Sicoob.Entidade
{
    public class CBResultListaHistorico
    {
        public DateTime dataHistorico { get; set; }
        public string tipoHistorico { get; set; }
        public string descricaoHistorico { get; set; }
    }

    public class CBResultMensagensInstrucao
    {
        public List<string> mensagens { get; set; }
    }

    public class CBResultPagador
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
    /// The boleto as returned by the query, with amounts, codes, payer and history. Any member
    /// absent from the JSON keeps its default, 0, false, null or MinValue, with no error.
    /// </summary>
    public class CBResult
    {
        public int numeroContrato { get; set; }
        public int modalidade { get; set; }
        public int numeroContaCorrente { get; set; }
        /// <summary>
        /// nossoNumero is an int here, so a value beyond the Int32 range makes deserialization
        /// throw.
        /// </summary>
        public int nossoNumero { get; set; }
        public string seuNumero { get; set; }
        public string especieDocumento { get; set; }
        public DateTime dataEmissao { get; set; }
        public string codigoBarras { get; set; }
        public string linhaDigitavel { get; set; }
        public double valor { get; set; }
        public DateTime dataVencimento { get; set; }
        public double valorAbatimento { get; set; }
        public int tipoDesconto { get; set; }
        public double valorMulta { get; set; }
        public double valorJurosMora { get; set; }
        public int numeroParcela { get; set; }
        public bool aceite { get; set; }
        public CBResultPagador pagador { get; set; }
        public CBResultMensagensInstrucao mensagensInstrucao { get; set; }
        public string identificacaoBoletoEmpresa { get; set; }
        public int quantidadeDiasFloat { get; set; }
        /// <summary>
        /// History entries, each with a timestamp, a type and a description text.
        /// </summary>
        public List<CBResultListaHistorico> listaHistorico { get; set; }
        public int tipoJurosMora { get; set; }
        public DateTime dataJurosMora { get; set; }
        public int tipoMulta { get; set; }
        public DateTime dataMulta { get; set; }
        public string situacaoBoleto { get; set; }
        public string qrCode { get; set; }
        public int numeroContratoCobranca { get; set; }
    }

    /// <summary>
    /// Outer object of the reply; resultado is null when the body has no such key.
    /// </summary>
    public class ConsultarBoletosResult
    {
        public CBResult resultado { get; set; }
    }
}
