/*
 * Company payer: CNPJ digits as a long without leading zeros, plus razao_social, filled from NOME.
 */
namespace dalmera.Bancos.Caixa.Entidade
{
    public class IBPessoaJuridica
    {
        public long cnpj { get; set; }
        public string razao_social { get; set; }
    }
}
