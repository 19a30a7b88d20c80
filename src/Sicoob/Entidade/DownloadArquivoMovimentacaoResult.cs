/*
 * Download reply with the file content as a string plus its file name.
 */
namespace dalmera.Bancos.Sicoob.Entidade
{
    public class DAMResult
    {
        public string arquivo { get; set; }
        public string nomeArquivo { get; set; }
    }

    public class DownloadArquivoMovimentacaoResult
    {
        public DAMResult resultado { get; set; }
    }
}
