/*
 * Data contracts for the decoded header and payload of an OpenID Connect ID token, with each
 * DataMember name matching its JSON claim key so a data contract serializer can fill them.
 */
using System.Runtime.Serialization;

namespace ECAddin.Yahoo.Model
{
    /// <summary>
    /// IDTokenHeaderModel
    /// </summary>
    [DataContract]
    public class IDTokenHeaderModel
    {
        [DataMember(Name = "typ")]
        public string typ { get; set; }
        [DataMember(Name = "alg")]
        public string alg { get; set; }
        [DataMember(Name = "kid")]
        public string kid { get; set; }
    }

    /// <summary>
    /// IDTokenPayloadModel
    /// </summary>
    [DataContract]
    public class IDTokenPayloadModel
    {
        [DataMember(Name = "iss")]
        public string iss { get; set; }
        [DataMember(Name = "sub")]
        public string sub { get; set; }
        /// <summary>
        /// Kept as object because the aud claim may be either a single string or an array of
        /// strings.
        /// </summary>
        [DataMember(Name = "aud")]
        public object aud { get; set; }

        /// <summary>
        /// exp, iat and auth_time are numeric seconds in the standard but are held here as strings,
        /// so callers must parse them before comparing times.
        /// </summary>
        [DataMember(Name = "exp")]
        public string exp { get; set; }

        [DataMember(Name = "iat")]
        public string iat { get; set; }

        [DataMember(Name = "auth_time")]
        public string auth_time { get; set; }
        [DataMember(Name = "nonce")]
        public string nonce { get; set; }

        [DataMember(Name = "amr")]
        public object amr { get; set; }

        [DataMember(Name = "at_hash")]
        public string at_hash { get; set; }

        [DataMember(Name = "c_hash")]
        public string c_hash { get; set; }
    }

    /// <summary>
    /// aud
    /// </summary>
    [DataContract]
    public class audModel
    {
        /// <summary>
        /// With no DataMember on it, data contract serialization leaves this property unset.
        /// </summary>
        public string clientid { get; set; }
    }

    /// <summary>
    /// amrModel
    /// </summary>
    [DataContract]
    public class amrModel
    {
        public string password { get; set; }
    }
}
