/*
 * Request and response shapes for creating a boleto. IncluirBoletos is the root object that
 * IncluirBoleto serializes. Its property names are the JSON keys as written, because default
 * Json.NET settings keep names unchanged, so renaming a property changes the payload.
 */
using System.Collections.Generic;

namespace dalmera.Bancos.Caixa.Entidade
{
    public class IncluirBoletos
    {
        public IBDadosCadastrais dados_cadastrais { get; set; }
        public IBPagador pagador { get; set; }
        public IBBeneficiarioFinal beneficiario_final { get; set; }
        public IBMulta multa { get; set; }
        public List<IBDesconto> descontos { get; set; }
        public double valor_iof { get; set; }
        public string identificacao_empresa { get; set; }
        public IBFichaCompensacao ficha_compensacao { get; set; }
        public IBReciboPagador recibo_pagador { get; set; }
        public IBPagamento pagamento { get; set; }
        public string tipo_boleto { get; set; }
        public string carteira { get; set; }
    }

    /// <summary>
    /// Minimum and maximum amounts, used by IBPagamento.
    /// </summary>
    public class IBValor
    {
        public double minimo { get; set; }
        public double maximo { get; set; }
    }

    /// <summary>
    /// Reply shape whose dados_complementares carries the barcode, digitable line, links, QR code
    /// and the assigned nosso_numero as a long.
    /// </summary>
    public class IncluirBoletosResult
    {
        public IBResultDadosComplementares dados_complementares { get; set; }
    }
    public class IBResultDadosComplementares
    {
        public string codigo_barras { get; set; }
        public string linha_digitavel { get; set; }
        public string url { get; set; }
        public long nosso_numero { get; set; }
        public string qrcode { get; set; }
        public string url_qrcode { get; set; }
    }
}
