using System;
using System.IO.Compression;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Reflection;

namespace Resources
{
	/// <summary> Provides the facilities to decrypt and decompress data. 
	/// </summary>
	internal class StreamDecoder
	{
		#region Static Variables

		private static readonly object       decompLock;
		private static readonly int          preAllocSize;
		private static readonly int          preAllocSizeZip;
		private static readonly MemoryStream decompStream;
		private static readonly MemoryStream decompStreamZip;

		#endregion

		#region Static Construction

		static StreamDecoder()
		{
			preAllocSize    = Int32.MaxValue;
			preAllocSizeZip = Int32.MinValue;
			decompStream    = new MemoryStream(0);
			decompStreamZip = new MemoryStream(0);
			decompLock      = new Object();
		} // StreamDecoder
		#endregion

		#region RawDecompress
		/// <summary> Unpacks an array of bytes word with two different possibilties
		/// block inflation or decryption.
		/// </summary>
		/// <param name="s">Stream where a given block may have been compressed or not
		/// before the results are placed into s back.
		/// </param>
		/// <returns> uncompressed bytes.
		/// </returns>
        internal static byte[] DecodeSynchronized(Stream s)
		{
			byte[] decompBuf;

			lock (decompLock)
				decompBuf = DecodeStream (preAllocSize, s);
			return decompBuf;
		} // DecodeSynchronized

		/// <summary> Unpacks an array of bytes word with two different possibilties
		/// block inflation or decryption.
		/// </summary>
		/// <param name="s">Stream where a given block may have been compressed or not
		/// before the results are placed into s back.
		/// </param>
        /// <param name="maxSize"></param>
		/// <returns> uncompressed bytes.
		/// </returns>
        internal static byte[] DecodeSafe(long maxSize, Stream s)
		{
			try
			{
				return DecodeSynchronized(s);
			}
			catch (HostProtectionException)
			{
				return DecodeStream(preAllocSize, s);
			}
		} // DecodeSafe

	    private static string GetAssemblyName(Assembly a)
	    {
	        var name = a.FullName;
	        var commaPos = name.IndexOf(',');
	        if (commaPos >= 0)
	            name = name.Substring(0, commaPos);
	        return name;
	    }

		private static byte[] GetAssemblyToken(Assembly a)
		{
		    try
		    {
		        var name = a.FullName;
                var index = name.IndexOf("PublicKeyToken=");
			    if (index < 0)
			    {
			        index = name.IndexOf("publickeytoken=");
			    }
			    if (index < 0) return new byte[0];

			    index += 15;
			    if (name[index] == 'n' || name[index] == 'N') return new byte[0];
			    var assemblyToken = name.Substring(index, 16);

			    var s = long.Parse(assemblyToken, System.Globalization.NumberStyles.HexNumber);
			    var bytes = BitConverter.GetBytes(s);
			    Array.Reverse(bytes);
			    return bytes;
		    }
		    catch { }
		    return null;
		}

		/// <summary> Handles the creation of the byte array from a memory stream if 
		/// compression was used. 
		/// </summary>
		/// <param name="maxSize"></param>
		/// <param name="s">               
		/// </param>
		/// <returns> 
		/// </returns>
		internal static byte[] DecodeStream(long maxSize, Stream s)
		{
			Stream instream = s;
			MemoryStream outStr  = null;

			int headerWord = s.ReadByte();
			headerWord = (~headerWord) & 0xFF;


			// Skip next three bytes
			for (int i = 1; i < 4; i++)
			{
				int res = s.ReadByte();
			}

			#region Decryption

			// Does word indicate that the file we're decompression was encrypted
			if ((headerWord & 2) != 0)
			{
				DESCryptoServiceProvider d = new DESCryptoServiceProvider();

				byte[] bytesIv = new byte[8];
				int ivRead = s.Read(bytesIv, 0, 8);
				d.IV = bytesIv;
				byte[] bytesKey = new byte[8];
				int keyRead = s.Read(bytesKey, 0, 8);
				bool allZeros = true;
				foreach (byte key in bytesKey)
				{
					if (key != 0)
					{
						allZeros = false;
						break;
					}
				}
				if (allZeros)
				    bytesKey = GetAssemblyToken(Assembly.GetExecutingAssembly());
				    
				d.Key = bytesKey;

				if (decompStream == null)
				{
					if (preAllocSize == Int32.MaxValue)
						decompStream.Capacity = (int)s.Length;
					else decompStream.Capacity = preAllocSize;
				}
				decompStream.SetLength(0);
				decompStream.Position = 0;

				ICryptoTransform cryptoTransform = d.CreateDecryptor();
				int decryptorInputBlockSize = cryptoTransform.InputBlockSize;
				int decryptorOutputBlockSize = cryptoTransform.OutputBlockSize;
				byte[] decryptorOut = new byte[cryptoTransform.OutputBlockSize];
				byte[] decryptorIn = new byte[cryptoTransform.InputBlockSize];


				int cryptPos = (int)s.Position;

				while (cryptPos + decryptorInputBlockSize < s.Length)
				{
					s.Read(decryptorIn, 0, decryptorInputBlockSize);
					int bytesWritten = cryptoTransform.TransformBlock(decryptorIn, 0, decryptorInputBlockSize, decryptorOut, 0);
					decompStream.Write(decryptorOut, 0, bytesWritten);
					cryptPos += decryptorInputBlockSize;
				}

				int bytesRead = s.Read(decryptorIn, 0, (int)(s.Length - cryptPos));
				byte[] lastDecryptorOut = cryptoTransform.TransformFinalBlock(decryptorIn, 0, (int)(s.Length - cryptPos));
				decompStream.Write(lastDecryptorOut, 0, lastDecryptorOut.Length);
				instream = decompStream;
				instream.Position = 0;

				outStr = decompStream;
			} // encryption
			#endregion

			#region Decompression
			// Did the word indicated that the file we're decompressing may have been
			// compressed
			if ((headerWord & 8) != 0)
			{
				if (decompStreamZip == null)
				{
					if (preAllocSizeZip == Int32.MinValue)
						decompStreamZip.Capacity = (int)instream.Length * 2;
					else decompStreamZip.Capacity = preAllocSizeZip;
				}

				decompStreamZip.SetLength(0);
				decompStreamZip.Position = 0;

				DeflateStream unzip = new DeflateStream(instream, CompressionMode.Decompress);
				const int bufSize = 1000;
				byte[] buf = new byte[bufSize];
				int read;

				do
				{
					read = unzip.Read(buf, 0, bufSize);
					if (read > 0) decompStreamZip.Write(buf, 0, read);
				} while (read > 0);

				outStr = decompStreamZip;
			} // decompress
			#endregion

			if (outStr != null)
				return outStr.ToArray();
			byte[] bytesReturn = new byte[(int)(s.Length - s.Position)];
			s.Read(bytesReturn, 0, (int)bytesReturn.Length);
			return bytesReturn;
		} // DecodeStream
         #endregion
    } // StreamDecoder
    #region Classes

    /// <summary> Table driven implementation of the 32 bit CRC checksum algorithm.
    /// </summary>
    internal sealed class Crc32
    {
        #region static fields
        private static uint[] crc32Table;
        #endregion

        static Crc32()
        {
            var table = new uint[ResourceDataReader.ReadInt(584)];
            ResourceDataReader.CopyBlockTo(table, 588);

            crc32Table = table;
        }

        private uint value;

        public Crc32()
        {
            Reset();
        } // Crc32

        public void Reset()
        {
          this.value = (uint) ResourceDataReader.ReadInt(508);
        }

        public void Update(byte[] data)
        {
            var nIndex = 0;

            while (nIndex < data.Length)
            {
                var argCh = data[nIndex];
                value = (value >> 8 & 0x00ffffffu) ^ crc32Table[(value ^ argCh) & 0xff];

                nIndex += 1;
            }
        }

        public void Update(byte[] data, int last)
        {
            for (var i = 0; i < last; i += 1)
            {
                var argCh = data[i];
                value = (value >> 8 & 0x00ffffffu) ^ crc32Table[((int) value ^ argCh) & 0xff];
            }
        }

        public uint GetCurrentHash()
        {
            return value ^ (uint) ResourceDataReader.ReadInt(552);
        }

        public static uint ComputeHash(byte[] databuf)
        {
            var value = (uint)  0xffffffff;
            foreach(var data in databuf)
                value = (value >> 8 & 0x00ffffffu) ^ crc32Table[((int)value ^ data) & 0xff];

            return (~value);
        } // ComputeHash
    } // Crc32
    #endregion
}
