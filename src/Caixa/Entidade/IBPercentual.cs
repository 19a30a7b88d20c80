/*
 * Minimum and maximum percentage bounds, used by IBPagamento.
 */
namespace dalmera.Bancos.Caixa.Entidade
{
    public class IBPercentual
    {
        public double minimo { get; set; }
        public double maximo { get; set; }
    }
}
