/*
 * Reply for a created Pix charge: creation time parsed to DateTime, expiry, status, txid,
 * revision, location, debtor, amount, key and brcode. IPResultDevedor has only cpf and nome, so a
 * cnpj in the reply is dropped silently under default Json.NET settings.
 */
using System;

namespace dalmera.Bancos.Sicoob.Entidade
{
    public class IPResultCalendario
    {
        public DateTime criacao { get; set; }
        public int expiracao { get; set; }
    }

    public class IPResultDevedor
    {
        public string cpf { get; set; }
        public string nome { get; set; }
    }

    public class IncluirPixResult
    {
        public IPResultCalendario calendario { get; set; }
        public string status { get; set; }
        public string txid { get; set; }
        public int revisao { get; set; }
        public string location { get; set; }
        public IPResultDevedor devedor { get; set; }
        public IPResultValor valor { get; set; }
        public string chave { get; set; }
        public string brcode { get; set; }
    }

    public class IPResultValor
    {
        public string original { get; set; }
        public int modalidadeAlteracao { get; set; }
    }

}
