/*
 * Message lines for the payer receipt, serialized as a string array.
 */
using System.Collections.Generic;

namespace dalmera.Bancos.Caixa.Entidade
{
    public class IBReciboPagador
    {
        public List<string> mensagens { get; set; }
    }
}
