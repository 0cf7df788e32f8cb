using System;
using System.Text;

namespace Alarm.SourceCode
{
    /// <summary>
    /// <b>ValueCipher class ciphers the values InputBoxXml reads and InputBoxXmlWriter writes</b>
    /// The stream is Encryption's, keyed by EncryptionKey; the ciphered bytes are kept as base64,
    /// since text made from them through the system code page (UTF-8 or ASCII under Mono) loses bytes.
    /// </summary>
    public class ValueCipher : Encryption
    {
        private byte[] Crypt(byte[] input)
        {
            byte[] state = (byte[])_array.Clone();
            byte[] output = new byte[input.Length];
            long j = 0;
            long k = 0;
            for (long i = 0; i < input.Length; i++)
            {
                j = (j + 1) % KEY_SIZE;
                k = (k + state[j]) % KEY_SIZE;
                byte tmp = state[j];
                state[j] = state[k];
                state[k] = tmp;
                output[i] = (byte)(input[i] ^ state[(state[j] + state[k]) % KEY_SIZE]);
            }
            return output;
        }

        public static string EncyrptValue(string text, string key)
        {
            ValueCipher cipher = new ValueCipher();
            cipher.EncryptionKey = key;
            return Convert.ToBase64String(cipher.Crypt(Encoding.UTF8.GetBytes(text)));
        }

        public static string DecryptValue(string text, string key)
        {
            ValueCipher cipher = new ValueCipher();
            cipher.EncryptionKey = key;
            return Encoding.UTF8.GetString(cipher.Crypt(Convert.FromBase64String(text)));
        }
    }
}
