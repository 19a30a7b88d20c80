using System;

namespace dalmera.ENTIDADE
{
    /// <summary>
    /// The caller's slip: due date, amount, invoice number, the bank's number once assigned, and
    /// the payer. CPFCNPJ and CEP may be written with punctuation; each bank strips it.
    /// </summary>
    public class entidadeBoletoHibrido
    {
        public DateTime DATAVENCIMENTO { get; set; }
        public decimal VALOR { get; set; }
        public int NUMNF { get; set; }
        public string NOSSONUMERO { get; set; }
        public string CPFCNPJ { get; set; }
        public string NOME { get; set; }
        public string ENDERECO { get; set; }
        public string NUMERO { get; set; }
        public string BAIRRO { get; set; }
        public string CIDADE { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
    }
}
