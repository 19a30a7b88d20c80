/*
 * Final-beneficiary block of IncluirBoletos, with a person or company record; IncluirBoleto leaves
 * it null.
 */
namespace dalmera.Bancos.Caixa.Entidade
{
    public class IBBeneficiarioFinal
    {
        public IBPessoaFisica pessoa_fisica { get; set; }
        public IBPessoaJuridica pessoa_juridica { get; set; }
    }
}
