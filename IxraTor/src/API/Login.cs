/*
 * Carries a single token id string.
 */
namespace IxraTor.API
{
    public class Login
    {
        public string TokenId { get; set; }
    }
}
