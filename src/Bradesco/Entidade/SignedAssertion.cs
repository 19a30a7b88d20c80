/*
 * Carries a signed assertion string with its timestamp and the Iat, Jti and Exp numbers.
 */
namespace dalmera.Bancos.Bradesco.Entidade
{
    public class SignedAssertion
    {
        public string Assertion { get; set; }
        public string Timestamp { get; set; }
        public long Iat { get; set; }
        public long Jti { get; set; }
        public long Exp { get; set; }
    }
}
