/*
 * A property bag of strings for one store's settings: account, name, client credentials, callback,
 * authorization code, refresh token, their dates stored as text, and a certificate path and
 * password.
 */
namespace ECAddin.DORDAVIO.Model
{
    public class StoreYahooAppConfModel
      {
        public string ストアアカウント { get; set; }
        public string ストア名 { get; set; }
        public string クライアントID { get; set; }
        public string シークレット { get; set; }
        public string コールバックURL { get; set; }
        public string 認可コード { get; set; }
        public string 認可コード取得日 { get; set; }
        public string リフレッシュトークン { get; set; }
        public string リフレッシュトークン取得日 { get; set; }
        public string X509Path { get; set; }
        public string X509PWD { get; set; }
    }
}
