/*
 * Payer address; cep is an int, so leading zeros of the postal code vanish.
 */
namespace dalmera.Bancos.Caixa.Entidade
{
    public class IBEndereco
    {
        public string logradouro { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string uf { get; set; }
        public int cep { get; set; }
    }
}
