/*
 * Fine settings by date, fixed value or percentage; IncluirBoleto leaves them null.
 */
namespace dalmera.Bancos.Caixa.Entidade
{
    public class IBMulta
    {
        public string data { get; set; }
        public double valor { get; set; }
        public double percentual { get; set; }
    }
}
