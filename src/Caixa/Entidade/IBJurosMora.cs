/*
 * Late-interest settings: type, date, fixed value and percentage; IncluirBoleto leaves them null.
 */
namespace dalmera.Bancos.Caixa.Entidade
{
    public class IBJurosMora
    {
        public string tipo { get; set; }
        public string data { get; set; }
        public double valor { get; set; }
        public double percentual { get; set; }
    }
}
