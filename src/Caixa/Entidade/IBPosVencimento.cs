/*
 * After-due-date action with a day count; IncluirBoleto leaves it null.
 */
namespace dalmera.Bancos.Caixa.Entidade
{
    public class IBPosVencimento
    {
        public string acao { get; set; }
        public int numero_dias { get; set; }
    }
}
