/*
 * Computes an HMAC-SHA512 signature as an uppercase hex string, taking the key as hex text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Shared.MivaLin.Utils
{
    public static class HashUtils
    {
        public static string HmacCalc(string message, string secret)
        {
            Encoding encoding = new UTF8Encoding();
            // The secret is hex-decoded, not UTF-8 encoded: "0aff" gives the key bytes 0x0A and
            // 0xFF.
            byte[] secretUtf8 = HexDecode(secret);
            byte[] messageBytes = encoding.GetBytes(message);
            HMACSHA512 key = new HMACSHA512(secretUtf8);
            // The 64 hash bytes give 128 hex characters.
            return BitConverter.ToString(key.ComputeHash(messageBytes)).Replace("-", "").ToUpper();
        }

        public static byte[] HexDecode(string hex)
        {
            // An odd-length string drops its last character; a non-hex pair makes byte.Parse
            // throw.
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(hex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            return bytes;
        }
    }
}
