/*
 * Newtonsoft.Json shapes for a JSON Web Key set, where the outer object carries a keys array and
 * each entry is one key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ECAddin.Yahoo.Model
{
    /// <summary>
    /// JWKKeysModel
    /// </summary>
    public class JWKKeysModel
    {
        [JsonProperty("keys")]
        public List<JWKModel> keys { get; set; }
    }

    /// <summary>
    /// JWKModel
    /// </summary>
    public class JWKModel
    {

        [JsonProperty("kid")]
        public string kid { get; set; }

        [JsonProperty("kty")]
        public string kty { get; set; }

        [JsonProperty("alg")]
        public string alg { get; set; }

        [JsonProperty("use")]
        public string use { get; set; }

        /// <summary>
        /// For an RSA key, n and e are the base64url-encoded modulus and public exponent.
        /// </summary>
        [JsonProperty("n")]
        public string n { get; set; }

        [JsonProperty("e")]
        public string e { get; set; }
    }
}
