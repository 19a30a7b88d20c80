/*
 * Body carrying a single status string.
 */
namespace dalmera.Bancos.Sicoob.Entidade
{
    public class BaixarPix
    {
        public string status { get; set; }
    }
}
