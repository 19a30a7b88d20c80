/*
 * access_token field that TokenSicoob reads from the token reply.
 */
namespace dalmera.Bancos.Sicoob.Entidade
{
    public class Token
    {
        public string access_token;
    }
}
