using System;

namespace dalmera.ENTIDADE
{
    /// <summary>
    /// The caller's instant-payment charge; CPFCNPJ goes as digits only, and TXID is the bank's
    /// id of a created charge.
    /// </summary>
    public class entidadePix
    {
        public DateTime DATAVENCIMENTO { get; set; }
        public decimal VALOR { get; set; }
        public string CPFCNPJ { get; set; }
        public string NOME { get; set; }
        public string CHAVEPIX { get; set; }
        public string TXID { get; set; }
    }
}
