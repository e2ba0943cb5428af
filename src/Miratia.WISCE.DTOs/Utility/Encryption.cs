/*
 * Encrypts and decrypts byte streams and Base64 text with one Rijndael key and IV, which
 * GetRijndael derives once from fixed constants and keeps in a static field. EncryptText encodes
 * text as UTF-8, EncryptStream pads it through Padder and writes ciphertext through
 * RijndaelEncryptor, and the bytes then become Base64; DecryptText and DecryptStream undo those
 * steps in reverse, unpadding after decryption. Each public method catches exceptions in its body
 * and reports failure through the returned WM_RESULT, so callers check Code.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using Miratia.WISCE.Common;
using System.ComponentModel;
 
namespace Miratia.WISCE.DTOs.Utility
{
    [LicenseProviderAttribute(typeof(Miratia.WISCE.Common.LicenseTypeConvertor))]
    public class Encryption
    {
        static Encryption()
        {
            if (Convert.ToBase64String(typeof(Encryption).Assembly.GetName().GetPublicKeyToken()) != LicenseTypeConvertor.PublicToken) { throw new Exception(); }
            LicenseManager.Validate(typeof(Encryption));
        }

         /// <summary>
         /// Hashed with SHA-1 in GetRijndael to salt the key derivation; altering any byte changes
         /// the key and IV, so earlier ciphertext no longer decrypts.
         /// </summary>
         private static readonly byte[] salt = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
         /// <summary>
         /// Password fed to Rfc2898DeriveBytes; the encrypting and decrypting sides must use the
         /// same string to get matching keys.
         /// </summary>
         private const string KEY = "ENCRYPTION_KEY_PLACEHOLDER";
         private const int DEFERRED = -1;
         /// <summary>
         /// Created lazily by GetRijndael and shared by all calls.
         /// </summary>
         private static RijndaelManaged rijndael;

        /// <summary>
        /// Encrypt a stream
        /// </summary>
        /// <param name="stream">Plain stream</param>
        /// <param name="encryptedStream">Encrypted stream</param>
        /// <returns>The result of the operation</returns>
        public static WM_RESULT EncryptStream(MemoryStream stream, out MemoryStream encryptedStream)
        {
            WM_RESULT result = new WM_RESULT();
            encryptedStream = null;

            try
            {
                RijndaelManaged rijndael = GetRijndael();
                MemoryStream padStream = new MemoryStream();
                // BlockSize is in bits; DecryptStream builds its Padder with the same value, so
                // padding and unpadding agree on block length.
                Padder padder = new Padder(rijndael.BlockSize);
                ICryptoTransform encryptor = rijndael.CreateEncryptor(rijndael.Key, rijndael.IV);
                encryptedStream = new MemoryStream();

                // If padding fails, the result is marked and nothing is encrypted; encryptedStream
                // has already been created and is left empty.
                if (!padder.Pad(stream,padStream))
                {
                    result.HandleCurrentException();
                    return result;
                }

                RijndaelEncryptor encrypter = new RijndaelEncryptor(encryptor, encryptedStream, padStream);

                if (!encrypter.Encrypt())
                {
                    result.HandleCurrentException();
                    return result;
                }
            }
            catch (Exception)
            {
                // Exceptions from key derivation, padding or encryption end here as a failed
                // result instead of reaching the caller.
                result.HandleCurrentException();
            }

            return result;
        }

        public static WM_RESULT DecryptStream(Stream stream, out Stream decryptedStream)
        {
            WM_RESULT result = new WM_RESULT();
            decryptedStream = null;

            try
            {
                RijndaelManaged rijndael = GetRijndael();
                // Built from the same cached Key and IV that EncryptStream uses, which is what
                // lets its output be read back.
                ICryptoTransform decryptor = rijndael.CreateDecryptor(rijndael.Key, rijndael.IV);
                // The decrypted bytes still carry padding, so they are collected here before UnPad
                // strips it.
                MemoryStream padDstream = new MemoryStream();

                RijndaelDecryptor decrypter = new RijndaelDecryptor(decryptor, padDstream, stream);

                if (!decrypter.Decrypt())
                {
                    result.HandleCurrentException();
                    return result;
                }

                Padder padder = new Padder(rijndael.BlockSize);
                // The copy starts at position zero, whatever position writing left padDstream at.
                MemoryStream dstream = new MemoryStream(padDstream.ToArray());
                
                if(!padder.UnPad(dstream,out decryptedStream))
                {
                    result.HandleCurrentException();
                    return result;
                }
                
            }
            catch (Exception)
            {
                result.HandleCurrentException();
            }

            return result;
        }

        /// <summary>
        /// Decrypt encrypted text
        /// </summary>
        /// <param name="encryptedText">Encrypted text</param>
        /// <param name="decryptedText">Plain text</param>
        /// <returns>The result of the operation</returns>
        public static WM_RESULT DecryptText(string encryptedText, out string decryptedText)
        {
            WM_RESULT result = new WM_RESULT();
            decryptedText = null;

            try
            {
                // Convert the sStream to a byte array for decryption and 
                // headers to convert from the encryption markup.
                byte[] diDataEncrypted = Convert.FromBase64String(encryptedText);

                // Convert.FromBase64String above throws FormatException on malformed input, and
                // the catch turns that into a failed result.
                Stream destStream;

                result = Encryption.DecryptStream(new MemoryStream(diDataEncrypted),out destStream);

                if (result.Code != WM_RESULT_CODE.OK)
                {
                    result.HandleCurrentException();
                    return result;
                }       

                // UTF-8 should work as a code page for most of the world.
                UTF8Encoding enc = new UTF8Encoding();

                // The cast relies on DecryptStream producing a MemoryStream; decoding as UTF-8
                // mirrors the encoding EncryptText used.
                string xmlString = enc.GetString(((MemoryStream)destStream).ToArray());

                if (xmlString == null)
                {
                    result.Code = WM_RESULT_CODE.FAILED;
                    result.Message = "Decryption failed";
                    return result;
                }

                decryptedText = xmlString;
            }
            catch (Exception)
            {
                result.HandleCurrentException();
            }

            return result;
        }

        /// <summary>
        /// Encrypt plain text
        /// </summary>
        /// <param name="plainText">Plain text</param>
        /// <param name="encryptedText">Encrypted text</param>
        /// <returns>The result of the operation</returns>
        public static WM_RESULT EncryptText(string plainText, out string encryptedText)
        {
            WM_RESULT result = new WM_RESULT();
            encryptedText = null;

            try
            {
                UTF8Encoding enc = new UTF8Encoding();

                // A null plainText makes GetBytes throw ArgumentNullException, which the catch
                // below reports as a failed result.
                byte[] xml = enc.GetBytes(plainText);

                MemoryStream encryptedStream;

                result = Encryption.EncryptStream(new MemoryStream(xml), out encryptedStream);

                if (result.Code != WM_RESULT_CODE.OK)
                {
                    result.HandleCurrentException();
                    return result;
                }

                encryptedText = Convert.ToBase64String(encryptedStream.ToArray());
            }
            catch (Exception)
            {
               result.HandleCurrentException();
            }

            return result;
        }

        /// <summary>
        /// Get the Rijndael Key and Iv, known to both sender and receiver
        /// </summary>
        private static RijndaelManaged GetRijndael()
        {
            // The first call derives and stores the cipher; later calls return that same instance.
            if (rijndael == null)
            {
                SHA1Managed saltHasher = new SHA1Managed();
                // SHA-1 reduces the 16-byte salt array to a 20-byte hash, which becomes the
                // derivation salt.
                byte[] saltHash = saltHasher.ComputeHash(salt);

                // Rfc2898DeriveBytes is PBKDF2 over HMAC-SHA1, with 1000 iterations when none are
                // given.
                Rfc2898DeriveBytes rfCrypto = new Rfc2898DeriveBytes(KEY, saltHash);
                rijndael = new RijndaelManaged();
                // Successive GetBytes calls continue one output, so order matters: with the
                // default 256-bit key and 128-bit block, bytes 0–31 form the Key and bytes 32–47
                // form the IV.
                rijndael.Key = rfCrypto.GetBytes(rijndael.KeySize / 8);
                rijndael.IV = rfCrypto.GetBytes(rijndael.BlockSize / 8);
            }

            return rijndael;
        }

    }
}
