/*
 * Hashes bytes with MD5 and returns the 16-byte digest as 32 lowercase hex characters, two per
 * byte ("x2").
 */
using System.Security.Cryptography;
using System.Text;

namespace TemplateObjet
{
    /// <summary>
    /// Empreinte MD5 en hexadécimal
    /// </summary>
    public static class Md5Hash
    {
        public static string HexaHash(byte[] Donnees)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Donnees))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
