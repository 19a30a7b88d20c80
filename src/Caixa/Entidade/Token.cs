/*
 * Holds access_token from the token endpoint's JSON; Json.NET fills public fields as well as
 * properties.
 */
namespace dalmera.Bancos.Caixa.Entidade
{
    public class Token
    {
        public string access_token;
    }
}
