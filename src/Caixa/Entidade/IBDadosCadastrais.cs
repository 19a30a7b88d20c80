/*
 * Core boleto fields sent under dados_cadastrais. IncluirBoleto fills cpf or cnpj, the document
 * number, both dates as year-month-day strings and the amount. Unset numbers serialize as 0 and
 * unset objects as null.
 */
namespace dalmera.Bancos.Caixa.Entidade
{
    public class IBDadosCadastrais
    {
        public long cpf { get; set; }
        public long cnpj { get; set; }
        public long nosso_numero { get; set; }
        public string numero_documento { get; set; }
        public string data_vencimento { get; set; }
        public double valor { get; set; }
        public int tipo_especie { get; set; }
        public string flag_aceite { get; set; }
        public string data_emissao { get; set; }
        public IBJurosMora juros_mora { get; set; }
        public double valor_abatimento { get; set; }
        public IBPosVencimento pos_vencimento { get; set; }
        public int codigo_moeda { get; set; }
    }
}
