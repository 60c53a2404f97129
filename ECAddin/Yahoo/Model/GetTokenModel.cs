/*
 * Holds the three fields of a token response as strings, named to match its JSON keys.
 */
namespace ECAddin.Yahoo.Model
{
    /// <summary>
    /// GetTokenModel
    /// </summary>
    public class GetTokenModel
    {
        public string access_token { get; set; }
        public string refresh_token { get; set; }
        public string expires_in { get; set; }
    }
}
