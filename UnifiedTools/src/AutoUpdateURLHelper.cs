using System;
using System.Security.Cryptography;
using System.Text;

namespace UnifiedTools
{
    /// <summary>
    /// Builds the addresses on a product's update server:
    /// &lt;channel base&gt;/&lt;ProductName&gt;/&lt;file&gt;. Release uses the product's UpdateURL; beta a
    /// custom location (an absolute address, or a name under UpdateURL/beta/), else BetaUpdateURL or
    /// UpdateURL/beta; dev the channel named in the decrypted dev passphrase ("Updates:NAME", under
    /// UpdateURL/dev/).
    /// </summary>
    public static class AutoUpdateURLHelper
    {
        public enum AutoUpdateLocationEnum
        {
            ReleaseOnline,
            BetaOnline,
            Dev
        }

        private const string PassPhrase = "Zalrevel Medical AutoUpdate";
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("UpdaterSalt");

        public static string GetURL(InstallationProductInfo product, AutoUpdateLocationEnum location, string custom, string file)
        {
            string baseURL = null;
            switch (location)
            {
                case AutoUpdateLocationEnum.ReleaseOnline:
                    baseURL = product.UpdateURL;
                    break;
                case AutoUpdateLocationEnum.BetaOnline:
                    if (!string.IsNullOrEmpty(custom))
                        baseURL = Uri.IsWellFormedUriString(custom, UriKind.Absolute) ? custom : Under(product.UpdateURL, "beta/" + custom);
                    else
                        baseURL = product.BetaUpdateURL ?? Under(product.UpdateURL, "beta");
                    break;
                case AutoUpdateLocationEnum.Dev:
                    string code = Decrypt(custom);
                    int colon = code.IndexOf(':');
                    if (colon >= 0)
                        baseURL = Under(product.UpdateURL, "dev/" + code.Substring(colon + 1));
                    break;
            }
            if (string.IsNullOrEmpty(baseURL) || string.IsNullOrEmpty(product.ProductName))
                return null;
            return baseURL.TrimEnd('/') + "/" + Uri.EscapeDataString(product.ProductName) + "/" + file;
        }

        private static string Under(string baseURL, string path)
        {
            return string.IsNullOrEmpty(baseURL) ? null : baseURL.TrimEnd('/') + "/" + path;
        }

        /// <summary>
        /// Decrypts a Base64 AES passphrase; "" when it is empty or not one.
        /// </summary>
        public static string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
                return "";
            try
            {
                byte[] data = Convert.FromBase64String(cipherText);
                using (var kdf = new Rfc2898DeriveBytes(PassPhrase, Salt, 1000))
                using (var aes = Aes.Create())
                {
                    aes.Key = kdf.GetBytes(32);
                    aes.IV = kdf.GetBytes(16);
                    using (var decryptor = aes.CreateDecryptor())
                        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
