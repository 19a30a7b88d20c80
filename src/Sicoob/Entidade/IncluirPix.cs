/*
 * Request body for a Pix charge: an expiry under calendario, the debtor, the amount as a string
 * under original and the receiving key. Because the amount is a string, the caller chooses its
 * decimal formatting. IPInfoAdicionais and IPLoc are not referenced by IncluirPix.
 */
using Newtonsoft.Json;

namespace dalmera.Bancos.Sicoob.Entidade
{
    public class IPCalendario
    {
        public int expiracao { get; set; }
    }

    public class IPDevedor
    {
        /// <summary>
        /// Omitted from the JSON when null, so a debtor with only cnpj set sends no cpf key.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string cpf { get; set; }
        public string nome { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string cnpj { get; set; }
    }

    public class IPInfoAdicionais
    {
        public string nome { get; set; }
        public string valor { get; set; }
    }

    public class IPLoc
    {
        public int id { get; set; }
    }
    /// <summary>
    /// Root of the request; calendario, devedor and valor are written as null when unset.
    /// </summary>
    public class IncluirPix
    {
        public IPCalendario calendario { get; set; }
        public IPDevedor devedor { get; set; }
        public IPValor valor { get; set; }
        public string chave { get; set; }
    }

    public class IPValor
    {
        public string original { get; set; }
    }   
}
