using System;

namespace dalmera.ENTIDADE
{
    /// <summary>
    /// Date range and movement type of a statement request.
    /// </summary>
    public class entidadeRetornoSicoob
    {
        public DateTime DATAINICIO { get; set; }
        public DateTime DATAFIM { get; set; }
        public int CODIGOSITUACAO { get; set; }
    }
}
