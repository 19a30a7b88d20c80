/*
 * Deserialization target whose public access_token field Newtonsoft fills from the matching JSON
 * key.
 */
namespace dalmera.Bancos.Bradesco.Entidade
{
    public class Token
    {

        public string access_token;
        
    }
}
