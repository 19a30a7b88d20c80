/*
 * Body with a client number and a modality code for a write-off request.
 */
namespace dalmera.Bancos.Sicoob.Entidade
{
    public class BaixarBoletos
    {
        public int numeroCliente { get; set; }
        public int codigoModalidade { get; set; }
    }
}
