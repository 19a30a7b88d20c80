/*
 * Payer record; IncluirBoleto sets the address plus either the person or the company block.
 */
namespace dalmera.Bancos.Caixa.Entidade
{
    public class IBPagador
    {
        public IBPessoaFisica pessoa_fisica { get; set; }
        public IBPessoaJuridica pessoa_juridica { get; set; }
        public IBEndereco endereco { get; set; }
    }
}
