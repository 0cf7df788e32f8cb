/*
 * Encrypts and decrypts strings with a byte-wise stream cipher. Setting EncryptionKey builds a
 * 255-entry permutation table from the key. CryptText copies that table, makes a keystream from
 * the copy and XORs it into the bytes of ClearText, storing the result in CryptedText. XOR with
 * the same keystream undoes itself, so DecryptRestoreCryptedText decrypts by feeding CryptedText
 * back through CryptText. Set the key before calling either method, because both read the table
 * that only the setter fills.
 */
namespace Alarm.SourceCode
{
    using System;
    using System.Text;

    /// <summary>
    /// Simple stream cipher based on http://en.wikipedia.org/wiki/RC4
    /// </summary>
    public class Encryption
    {
        /// <summary>
        /// Length of the permutation table and the modulus of every index, so entries and indices
        /// run from 0 to 254.
        /// </summary>
        public static long KEY_SIZE = 255;
        private string _key = "";
        private string _encryptionKeyUnicode = "";
        protected byte[] _array = new byte[KEY_SIZE];
        private string _clearText = "";
        private string _cryptedText = "";

        public Encryption()
        {

        }

        public string EncryptionKey
        {

            get
            {
                return _key;
            }
            set
            {
                // The table is rebuilt only when the key changes; assigning the same key again
                // keeps the current table.
                if(_key != value)
                {
                    _key = value;
                    long j = 0;
                    Encoding asc = Encoding.ASCII;
                    Encoding uni = Encoding.Unicode;
                    // Converting through ASCII turns any non-ASCII character into '?', so only
                    // ASCII values feed the schedule.
                    byte[] asciiByte = System.Text.Encoding.Convert(uni, asc, uni.GetBytes(_key));
                    char[] temp = new char[asc.GetCharCount(asciiByte, 0, asciiByte.Length)];
                    asc.GetChars(asciiByte, 0, asciiByte.Length, temp, 0);
                    _encryptionKeyUnicode = new String(temp);
                    long keyLength = _key.Length;
                    long i;
                    // Start from the identity table 0, 1, ..., 254.
                    for(i = 0; i < KEY_SIZE; i++)
                    {
                        _array[i] = (byte)i;
                    }
                    // Swap each entry with one picked by a running sum of entries and key
                    // characters, cycling through the key; e.g. with key "ab" at i = 0, j = (0 + 0
                    // + 97) % 255 = 97, so entries 0 and 97 swap.
                    for(i = 0; i < KEY_SIZE; i++)
                    {
                        j = (j + _array[i] + temp[i % keyLength]) % KEY_SIZE;
                        byte _tmp = _array[i];
                        _array[i] = _array[j];
                        _array[j] = _tmp;
                    }
                }
            }
        }


        /// <summary>
        /// ClearText
        /// </summary>
        public string ClearText
        {
            get
            {
                return _clearText;
            }
            set
            {
                if(_clearText != value)
                {
                    _clearText = value;
                }
            }
        }


        /// <summary>
        /// CryptedText
        /// </summary>
        public string CryptedText
        {
            get
            {
                return _cryptedText;
            }
            set
            {
                if(_cryptedText != value)
                {
                    _cryptedText = value;
                }
            }
        }

        /// <summary>
        /// CryptText
        /// </summary>
        /// <returns></returns>
        public bool CryptText()
        {
            bool b = true;

            try
            {
                long j = 0;
                long k = 0;
                // The crypted bytes must come back from the crypted text: a multi-byte default code
                // page (UTF-8 under Mono, Shift-JIS) loses some, ISO-8859-1 maps each byte to one char.
                Encoding uni = Encoding.Default.IsSingleByte ? Encoding.Default : Encoding.GetEncoding(28591);
                byte[] iBuffer = uni.GetBytes(_clearText);
                byte[] oBuffer = new byte[iBuffer.Length];
                // This local copy shadows the field, so every call starts from the same keyed
                // table; without it a second call would continue the keystream and decryption
                // would not match.
                byte[] _array = new byte[KEY_SIZE];

                this._array.CopyTo(_array, 0);
                long clearLength = iBuffer.Length;
                long i;

                for(i = 0; i < clearLength; i++)
                {
                    // For each byte, advance j, move k by the entry at j, swap the two entries,
                    // and take the entry at their sum as keystream byte t.
                    j = (j + 1) % KEY_SIZE;
                    k = (k + _array[j]) % KEY_SIZE;
                    byte _tmp = _array[j];
                    _array[j] = _array[k];
                    _array[k] = _tmp;
                    byte x = iBuffer[i];
                    byte t = _array[(_array[j] + _array[k]) % KEY_SIZE];
                    // XOR makes the cipher its own inverse: 0x41 ^ 0x2C = 0x6D, and 0x6D ^ 0x2C =
                    // 0x41.
                    oBuffer[i] = ((byte)(x ^ t));
                }

                // A single-byte encoding gives one char per byte, so the crypted text has as many
                // chars as the clear text had bytes.
                char[] uniCheck = new char[uni.GetCharCount(oBuffer, 0, oBuffer.Length)];
                uni.GetChars(oBuffer, 0, oBuffer.Length, uniCheck, 0);
                _cryptedText = new String(uniCheck);
            }
            catch
            {
                // On any exception the method returns false and leaves CryptedText unchanged.
                b = false;
            }
            return b;
        }

        /// <summary>
        /// DecryptRestoreCryptedText
        /// </summary>
        /// <returns></returns>
        public bool DecryptRestoreCryptedText()
        {
            bool result = true;
            try
            {
                // The crypted text goes in as clear text; CryptedText is emptied, so a failed pass
                // leaves it empty rather than holding the old value.
                _clearText = _cryptedText;
                _cryptedText = "";

                if((result = CryptText()))
                {
                    // On success both ClearText and CryptedText hold the restored text; on failure
                    // ClearText keeps the crypted text.
                    _clearText = _cryptedText;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }


    }
}
