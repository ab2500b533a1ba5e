/*
 * Computes the SHA-1 hash of a string's UTF-8 bytes and returns it as lowercase hexadecimal text.
 */
using System;
using System.Text;

namespace sha1
{
    public class toSha1
    {

        public toSha1()
        {
        }

        public string Sha1Sum(string strToEncrypt)
        {
            var ue = new UTF8Encoding();
            var bytes = ue.GetBytes(strToEncrypt);
            var sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            var hashBytes = sha1.ComputeHash(bytes);

            string hashString = string.Empty;

            for (int x = 0 ; x < hashBytes.Length ; x++) {
                // Each byte becomes two hex digits, padded with a leading zero, so 10 becomes 0a.
                string oneByte = Convert.ToString(hashBytes[x], 16).PadLeft(2, '0');
                hashString += oneByte;
            }

            return hashString.PadLeft(32, '0');

        }
    }
}
