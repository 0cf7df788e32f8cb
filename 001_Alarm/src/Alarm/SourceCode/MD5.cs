/*
 * Hashes a document held by the SecureDocument base. ComputeHashFromClearCode calls
 * GetDocumentAsStream and returns null when it reports -1. Otherwise it drops a 24-byte block at
 * HeaderPosition from _Code and returns the 16-byte MD5 of the remaining bytes. Both constructors
 * pass the same fixed string to the base. GetBytes builds a 16-byte array from a fixed table.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Alarm.SourceCode
{
    /// <summary>
    /// <b>MD5 Class</b>
    /// </summary>
    public class MD5 : Alarm.SourceCode.SecureDocument
    {
        #region Core methods

        protected static ulong[] _S = new ulong[]{
                ((ulong) 281479863429001),
                ((ulong) 4898930329865947110),
                ((ulong) 12356233282008009959)};

        /// <summary>
        /// Joins the machine-order bytes of _S[1] and then _S[2]; _S[0] is not read here.
        /// </summary>
        public static byte[] GetBytes()
        {
            byte[] bArray = new byte[16];
            Array.Copy(BitConverter.GetBytes(_S[1]), 0, bArray, 0,  8);
            Array.Copy(BitConverter.GetBytes(_S[2]), 0, bArray, 8,  8);
            return bArray;
        }

        #endregion

        #region Public methods
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="clearString"></param>
        public MD5(string clearString
            ) : base(clearString, "001000123456789")
        {
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fromStream"></param>
        public MD5(Stream fromStream
            ) : base(fromStream, "001000123456789")
        {
        }

        /// <summary>
        /// ComputeHashFromClearCode
        /// </summary>
        /// <returns></returns>
        public byte[] ComputeHashFromClearCode()
        {
            if(GetDocumentAsStream() == -1)
            {
                return null;
            }

            // E.g. a 100-byte _Code with HeaderPosition 10 gives 76 bytes: bytes 0-9 stay in
            // place, then bytes 34-99 move to 10-75. _Code must hold at least HeaderPosition + 24
            // bytes.
            byte[] preHash = new byte[_Code.Length - 24];

            Array.Copy(_Code, 0, preHash, 0, HeaderPosition);
            Array.Copy(_Code, HeaderPosition + 24, preHash, HeaderPosition, _Code.Length - 24 - HeaderPosition);

            System.Security.Cryptography.MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();

            byte[] retVal = md5Provider.ComputeHash(preHash);

            return retVal;
        }

        #endregion
    }
}
