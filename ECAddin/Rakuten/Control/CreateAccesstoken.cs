/*
 * Builds the credential string for the Authorization header. The service secret and license key
 * are joined with a colon and Base64-encoded, and PostRequest.POST sends the result after the
 * prefix ESA.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace ECAddin.Rakuten.Control
{
    public static class CreateAccesstoken
    {
        /// <summary>
        /// 楽天用のトークン作成
        /// </summary>
        /// <param name="serviceSecret"></param>
        /// <param name="licenseKey"></param>
        /// <returns></returns>
        public static string GetToken(string serviceSecret, string licenseKey)
        {
            var core = serviceSecret + ":" + licenseKey;
            return (System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(core)));
        }
    }
}
