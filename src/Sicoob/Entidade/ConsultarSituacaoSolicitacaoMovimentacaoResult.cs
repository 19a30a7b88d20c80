/*
 * Status reply for a movement-file request: resultado counts records and files and lists the file
 * ids, and mensagens carries text and code pairs. quantidadeTotalRegistros is a string while the
 * other counts are ints.
 */
using System.Collections.Generic;

namespace dalmera.Bancos.Sicoob.Entidade
{
    public class CSSMResult
    {
        public string quantidadeTotalRegistros { get; set; }
        public int quantidadeRegistrosArquivo { get; set; }
        public int quantidadeArquivo { get; set; }
        public List<int> idArquivos { get; set; }
    }

    public class CSSMMensage
    {
        public string mensagem { get; set; }
        public string codigo { get; set; }
    }

    public class ConsultarSituacaoSolicitacaoMovimentacaoResult
    {
        public CSSMResult resultado { get; set; }
        public List<CSSMMensage> mensagens { get; set; }
    }
}
