/*
 * Message lines for the payment slip section, serialized as a string array.
 */
using System.Collections.Generic;

namespace dalmera.Bancos.Caixa.Entidade
{
    public class IBFichaCompensacao
    {
        public List<string> mensagens { get; set; }
    }
}
