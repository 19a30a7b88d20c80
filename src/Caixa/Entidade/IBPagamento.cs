/*
 * Payment rules: allowed count, type, partial-payment flag, and minimum and maximum bounds as a
 * value or percentage range; IncluirBoleto leaves it null.
 */
namespace dalmera.Bancos.Caixa.Entidade
{
    public class IBPagamento
    {
        public int quantidade_permitida { get; set; }
        public string tipo { get; set; }
        public IBValor valor { get; set; }
        public IBPercentual percentual { get; set; }
        public string flag_pagamento_parcial { get; set; }
    }
}
