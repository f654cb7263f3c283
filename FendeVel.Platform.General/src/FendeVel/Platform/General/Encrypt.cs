/*
 * Encrypts and decrypts strings reversibly with Rijndael in CBC mode, carrying the ciphertext as
 * Base64 text. Both directions build the same fixed 16-byte IV and take their key from KeyBytes.
 * KeyBytes derives the key from the static salt string on first use and caches it in sKey until
 * SaltString is changed, so text decrypts only under the salt it was encrypted with. Any exception
 * in either direction is swallowed and yields an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace FendeVel.Platform.General
{
    /// <summary>Provides simple/obvious encryption</summary>
    public static class Encrypt
    {
        /// <summary>Internal salt values</summary>
        private static String sSalt = "SALT_PLACEHOLDER";
        /// <summary>Saved bool1</summary>
        private static bool sFirst = true;
        /// <summary>Saved key</summary>
        private static byte[] sKey = null;

        /// <summary>Encrypt a string</summary>
        public static String EncryptString(String originalText)
        {
            // Null or empty input returns empty without touching the cipher.
            if (String.IsNullOrEmpty(originalText))
            {
                return String.Empty;
            }

            // Remove any spaces if there first
            originalText = originalText.Trim();
            String retVal = String.Empty;
            try
            {
                // This IV must match the one DecryptString builds, or the first decrypted block
                // comes out garbled.
                byte[] iv = new byte[16];

                // Get the string in binary
                byte[] plainbytes = Encoding.UTF8.GetBytes(originalText);

                ICryptoTransform encryptor = new RijndaelManaged() { Mode = CipherMode.CBC }.CreateEncryptor(KeyBytes, iv);
                MemoryStream mstreamEncryptor = new MemoryStream();

                CryptoStream csEncryptor = new CryptoStream(mstreamEncryptor, encryptor, CryptoStreamMode.Write);
                csEncryptor.Write(plainbytes, 0, plainbytes.Length);
                // FlushFinalBlock writes the padded last block. Reading the memory stream before
                // it would lose that block.
                csEncryptor.FlushFinalBlock();

                byte[] encryptedBytes = mstreamEncryptor.ToArray();

                // Save the encrpted value to the string
                mstreamEncryptor.Close();
                csEncryptor.Close();

                // Base64 keeps the binary ciphertext storable as plain text, and DecryptString
                // reverses it.
                retVal = Convert.ToBase64String(encryptedBytes);
            }
            catch (Exception)
            {
            }
            return retVal;
        }

        /// <summary>Decrypt a string</summary>
        public static String DecryptString(String encryptedText)
        {
            // Empty input maps to empty output, mirroring EncryptString.
            if (String.IsNullOrEmpty(encryptedText))
            {
                return String.Empty;
            }

            String retVal = String.Empty;
            try
            {
                byte[] iv = new byte[16];
                // First convert the file to a binary byte array
                byte[] encryptedBytes = Convert.FromBase64String(encryptedText);

                ICryptoTransform decryptor = new RijndaelManaged() { Mode = CipherMode.CBC }.CreateDecryptor(KeyBytes, iv);

                MemoryStream mstreamDecryptor = new MemoryStream(encryptedBytes);
                CryptoStream csDecryptor = new CryptoStream(mstreamDecryptor, decryptor, CryptoStreamMode.Read);

                // Padding makes the ciphertext at least as long as the plaintext, so a buffer of
                // the ciphertext's length is large enough. Only the byte count returned by this
                // single Read is decoded, which drops the unused tail.
                byte[] plainbytes = new byte[encryptedBytes.Length];
                int decryptedByteCount = csDecryptor.Read(plainbytes, 0, plainbytes.Length);

                mstreamDecryptor.Close();
                csDecryptor.Close();

                retVal = Encoding.UTF8.GetString(plainbytes, 0, decryptedByteCount);
            }
            catch (Exception)
            {
            }
            return retVal;
        }

        /// <summary>Build the key bytes</summary>
        private static String SaltString { get { return sSalt; } set { if (!String.IsNullOrEmpty(value)) { sKey = null; sSalt = value; } } }
        /// <summary>
        /// Derive the key bytes from salt value
        /// </summary>
        private static byte[] KeyBytes
        {
            get
            {
                // sFirst forces one rebuild on the first access, discarding any key cached before
                // it.
                if (sFirst)
                {
                    // Build the salt first time
                    sFirst = false;
                    sKey = null;
                }
                if (sKey == null)
                {
                    // Derives the key from SaltString with PasswordDeriveBytes.CryptDeriveKey
                    // using RC2/SHA1 parameters and a 128-bit size. This gives 16 bytes, which
                    // Rijndael accepts as a 128-bit key.
                    byte[] saltByte = new byte[8];
                    PasswordDeriveBytes pdb = new PasswordDeriveBytes(SaltString, saltByte);
                    sKey = pdb.CryptDeriveKey("RC2", "SHA1", 128, saltByte);
                }
                return sKey;
            }
        }
    }
}
