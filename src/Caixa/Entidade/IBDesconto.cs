/*
 * Discount entry with type, date, fixed value and percentage; IncluirBoleto sends no discounts.
 */
namespace dalmera.Bancos.Caixa.Entidade
{
    public class IBDesconto
    {
        public string tipo { get; set; }
        public string data { get; set; }
        public double valor { get; set; }
        public double percentual { get; set; }
    }
}
