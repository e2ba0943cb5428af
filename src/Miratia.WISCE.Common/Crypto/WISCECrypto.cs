using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

namespace Miratia.WISCE.Common.Crypto
{
    /// <summary>
    /// Compression and encryption of saved DTO files: GZip, and AES with a key derived from the key given.
    /// </summary>
    public class WISCECrypto
    {
        private readonly byte[] m_key;
        private readonly byte[] m_iv;

        public WISCECrypto(bool useAes, byte[] key, int keyIndex)
        {
            using (SHA256 sha = SHA256.Create())
            {
                m_key = sha.ComputeHash(key);
                m_iv = new byte[16];
                System.Array.Copy(sha.ComputeHash(m_key), keyIndex % 16, m_iv, 0, 16 - keyIndex % 16);
            }
        }

        public byte[] DoCompress(byte[] data)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress, true))
                    gzip.Write(data, 0, data.Length);
                return output.ToArray();
            }
        }

        /// <summary>
        /// mode 1 encrypts, mode 0 decrypts.
        /// </summary>
        public byte[] DoCrypto(byte[] data, int mode)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform transform = mode == 1 ? aes.CreateEncryptor(m_key, m_iv) : aes.CreateDecryptor(m_key, m_iv))
                return transform.TransformFinalBlock(data, 0, data.Length);
        }
    }
}
