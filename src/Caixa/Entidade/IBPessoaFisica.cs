/*
 * Individual payer: CPF digits as a long, so leading zeros drop, plus the name.
 */
namespace dalmera.Bancos.Caixa.Entidade
{
    public class IBPessoaFisica
    {
        public long cpf { get; set; }
        public string nome { get; set; }
    }
}
